/*
 * Keeps the open sales ticket in memory as the DataTable dqls_table, prices each line from the
 * SQLite tables, and on checkout writes one SPQTXS_Table header plus one SPCK_Table ledger row per
 * line, updating member points and gift counts. The connection con must be set first. IniQTLSTable
 * then empties the table and drops its columns, and the Fill in GetCurrentTB gives it columns
 * again before any Insert method can build rows. SaveQTLS parks a ticket in QTLS_Table and
 * GetCurrentTB reloads it. After checkout, IniXPTB copies the lines into xptb, which the Get
 * accessors read for the receipt.
 */
using System;
using System.Data.SQLite;
using System.Data;
using System.Windows.Forms;
using System.Threading;

namespace TordaVik
{
    /// <summary>
    /// 销售用的临时交易表
    /// </summary>
    public class PosQtDataLibClass
    {
        /// <summary>
        /// Row_Changed sets it to 1 on any add, change or delete. Row_Deled and ClearQTLSTable put
        /// it back to 0 when the table empties. Both checkout methods set it to 2 before writing,
        /// and it stays at 2 even when a later write fails.
        /// </summary>
        public int TBState = 0;                             //小票模版体状态：0请除，1加入，2保存
        /// <summary>
        /// Called with no arguments after rows change, are deleted or the table is cleared. Every
        /// call site checks it for null first, so leaving it unassigned just skips the refresh.
        /// </summary>
        public flashYSAndZQ FlashYSZQ;
        /// <summary>
        /// Read by ZJML on every line. When true, each line's xsje is rounded to one decimal and
        /// dqlsj is recomputed from it; when false, xsje keeps two decimals.
        /// </summary>
        public bool IsZJML = false;                         //是否自动抹零
        public int MLFF = 0;                                //抹零方法
        /// <summary>
        /// Holds the discount and point settings (qc, qczk, cz, czhyzk, xfjf, jm and others) that
        /// the pricing and point code reads. IniQTLSTable hands it con and calls IniXSZK on it.
        /// </summary>
        XSZKClass xszkclass = new XSZKClass();
        /// <summary>
        /// The in-memory ticket that every other method reads and writes. Its columns come from the
        /// SELECT in GetCurrentTB, so a new column has to appear in that query to exist at all, and
        /// in SaveQTLS's INSERT to survive parking.
        /// </summary>
        private DataTable dqls_table = new DataTable();     //当前流水表 销售中间表
        SetTable SetXml = new SetTable();
        #region 全局属性

        public ManualResetEvent ent;

        /// <summary>
        /// Shared by every query here and handed on to RegisterClass, XSZKClass and HYTable. It has
        /// to be assigned, and opened for the reader-based methods, before any of them is called.
        /// </summary>
        public SQLiteConnection con;
        #endregion

        #region （销小票临时数据结构）

        /// <summary>
        /// Receipt header fields; IniXPST sets each of them to null.
        /// </summary>
        public XPStruct xpstruct = new XPStruct();

        #endregion

        /// <summary>
        /// 得到流水单号并更新
        /// </summary>
        /// <param name="ind">零噜积1号码，2小票冗余</param>
        /// <returns></returns>
        public Int32 DDid(Int32 ind)
        {
            // Hands out the next number in a sequence that RegisterClass keeps under key ind,
            // restarting at 1 when the stored date is not today's. Returns 0 when JCZB1 fails,
            // when the stored number is 0, when the stored date can't be read, or on any
            // exception. Example: a stored number of 41 with today's date gives 42; the same
            // stored values a day later give 1, and the stored date becomes today.
            try
            {
                if (!JCZB1())
                {
                    return 0;
                }
                RegisterClass wreg = new RegisterClass();
                wreg.con = con;
                Int32 iID = wreg.Getlsdh(ind);
                if (iID == 0)
                {
                    return 0;
                }
                Int32 lsid;
                lsid = 0;

                // Both dates are turned into short date strings in the current culture and
                // compared as text, so CompareTo returning 0 means the same calendar day.
                DateTime dt = DateTime.Now;
                String ss = dt.ToShortDateString();    
                String qj;
                qj = null;
                if (!wreg.Getdatatime(ind, ref qj))
                {
                    return 0;
                }
                // Convert.ToDateTime throws on a value it can't parse, which lands in the catch
                // and returns 0.
                qj = Convert.ToDateTime(qj).ToShortDateString();

                Int32 l;
                l = qj.CompareTo(ss);
                if (l == 0)
                {
                    lsid = iID + 1;
                }
                else
                {
                    lsid = 1;
                    wreg.Setdatatime(ind, ss);
                }
                // The new number is written back before it is returned, so two calls on the same
                // day give consecutive numbers.
                wreg.SetLSDH(ind, lsid);               
                return lsid;
            }
            catch (Exception r)
            {
                return 0;
            }
        }

        /// <summary>
        /// 删除零售临时表
        /// </summary>
        public void ClearQTLSTable()
        {
            // Empties the in-memory ticket only while SPCK_Table holds fewer than 1000 rows. At
            // 1000 or more it returns without touching dqls_table or TBState. Clear raises
            // TableCleared, so FlashYSZQ runs through dqls_TableCleared, and the AcceptChanges
            // that follows leaves no pending row states. Exceptions are swallowed.
            try
            {
                Int32 count = 0;
                String sqlstr;
                SQLiteDataReader sqlrd;

                sqlstr = String.Format("SELECT COUNT(*) FROM  spck_table ");
                using (SQLiteCommand cmd = new SQLiteCommand(sqlstr, con))
                {
                    sqlrd = cmd.ExecuteReader();
                    if (!sqlrd.HasRows)
                    {
                        sqlrd.Close();

                        return;
                    }
                    while (sqlrd.Read())
                    {
                        // COUNT(*) always yields one row, so this loop runs once. The column is
                        // read by its literal expression name.
                        count = Convert.ToInt32(sqlrd["COUNT(*)"]);
                    }
                    sqlrd.Close();

                    if (count < 1000)
                    {
                        TBState = 0;
                        dqls_table.Clear();
                        dqls_table.AcceptChanges();
                    }
                }
            }
            catch (Exception err)
            { }
        }

        /// <summary>
        /// 获取商品分类正式的销售表
        /// </summary>
        /// <param name="lsh">流水单号</param>
        /// <returns></returns>
        public DataTable GetCurrentTB(String lsh)
        {
            // Fills dqls_table from the QTLS_Table rows whose rkdh equals lsh, treating a null lsh
            // as an empty string. Fill appends to any rows already present. On a table emptied by
            // IniQTLSTable's Reset, it also creates the columns. The returned object is the shared
            // dqls_table itself, not a copy. On error a message box shows and null comes back.
            try
            {
                String sqlstr;

                // dqlsj is derived in SQL as xsje/SPSL plus 0.001, rounded to two places, and is 0
                // when SPSL is 0. For example, xsje 10 over SPSL 3 gives round(3.3343, 2) = 3.33.
                sqlstr = String.Format(
                    "select [spmc],[sptm],[spkh],[sphh],[spsize],[spdw],[spgg],[rkdh],[CKDateTime],[spzl_id],[spdl_id],[spjg_id],[tj],[SPLSJ],[jf],[kyjf],[kc],xl_id ,[cbjhj],[SPSL],[xsje],[SPJE],[hy_id],[YGH_id],[sm],[xscb],[zdlsj],(case SPSL when 0 then 0 else round(xsje/SPSL+0.001,2) end) as dqlsj, [zk],[zp_id],[abcl] from QTLS_Table where rkdh = @rkdh");
                SQLiteDataAdapter apt = new SQLiteDataAdapter(sqlstr, con);
                apt.SelectCommand.Parameters.Add("@rkdh", DbType.String, 50).Value = lsh ?? String.Empty;
                apt.Fill(dqls_table);
                return dqls_table;
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "提示！");
                return null;
            }
        }

        /// <summary>
        /// 获取临时销售表中的流水单号
        /// </summary>
        /// <returns></returns>
        public String GetTBCount()
        {
            // Reads all of QTLS_Table and returns the rkdh of the last row the reader yields.
            // Returns null when the table is empty or the query fails. The other selected columns
            // are not read.
            try
            {
                String sqlstr;
                String lsh;
                SQLiteDataReader sqlrd;
                lsh = null;

                sqlstr = String.Format(
                    "select [spmc],[sptm],[spkh],[sphh],[spsize],[spdw],[spgg],[rkdh],[CKDateTime],[spzl_id],[spdl_id],[spjg_id],[tj],[SPLSJ],[jf],[kyjf],[kc],xl_id ,[cbjhj],[SPSL],[xsje],[SPJE],[hy_id],[YGH_id],[sm],[xscb],[zdlsj],(case SPSL when 0 then 0 else round(xsje/SPSL+0.001,2) end) as dqlsj, 0 as [zk] from QTLS_Table");
                using (SQLiteCommand cmd = new SQLiteCommand(sqlstr, con))
                {
                    sqlrd = cmd.ExecuteReader();
                    if (!sqlrd.HasRows)
                    {
                        sqlrd.Close();
                        return null;
                    }
                    while (sqlrd.Read())
                    {
                        lsh = sqlrd["rkdh"].ToString();
                    }
                    sqlrd.Close();

                    return lsh;
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "提示！");
                return null;
            }
        }

        /// <summary>
        /// 获取销小票会员ID
        /// </summary>
        /// <returns>会员ID</returns>
        public Int32 GetTBHYId()
        {
            try
            {
                // Takes hy_id from the first row only. An empty table gives 0, and a DBNull hy_id
                // throws into the catch, which shows a message and also gives 0.
                if (dqls_table.Rows.Count == 0)
                {
                    return 0;
                }

                Int32 hy_id;
                hy_id = Convert.ToInt32(dqls_table.Rows[0]["hy_id"]);
                return hy_id;
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "提示！");
                return 0;
            }
        }

        #region （保存零售临时销售表）

        /// <summary>
        /// 根据单号保存零售的临时销售表
        /// </summary>
        /// <param name="lsdh">零售单号</param>
        /// <returns>成功返回true</returns>
        public bool SaveQTLS(String lsdh)
        {
            // Returns false for an empty ticket, so nothing is written. Rows already marked
            // deleted or detached are skipped in the loop.
            Int32 count = dqls_table.Rows.Count;
            if (count == 0)
            {
                return false;
            }

            try
            {
                // Each live row gets its own INSERT into QTLS_Table, with rkdh replaced by lsdh
                // and CKDateTime stored as null. An exception stops the loop and returns false,
                // and rows written before it stay in QTLS_Table. Older QTLS_Table rows are not
                // removed here; DelQTLSTB empties the table.
                for (Int32 i = 0; i < dqls_table.Rows.Count; i++)
                {
                    if (dqls_table.Rows[i].RowState != DataRowState.Detached && dqls_table.Rows[i].RowState != DataRowState.Deleted)
                    {
                        String strsql = "INSERT INTO QTLS_Table(spmc,sptm,spkh,sphh,spsize,spdw,spgg,rkdh,CKDateTime,spzl_id,spdl_id,SPLSJ,cbjhj,SPSL,xsje,SPJE,hy_id,xl_id, YGH_id,sm,xscb,tj,zdlsj,jf,spjg_id,kyjf,kc,zk,zp_id,abcl) "
                                        + " VALUES (@spmc,@sptm,@spkh,@sphh,@spsize,@spdw,@spgg,@rkdh,@CKDateTime,@spzl_id,@spdl_id,@SPLSJ,@cbjhj,@SPSL,@xsje,@SPJE,@hy_id,@xl_id, @YGH_id,@sm,@xscb,@tj,@zdlsj,@jf,@spjg_id,@kyjf,@kc,@zk,@zp_id,@abcl)";

                        using (SQLiteCommand cmd = new SQLiteCommand(strsql, con))
                        {
                            cmd.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = dqls_table.Rows[i]["spmc"];
                            cmd.Parameters.Add("@sptm", DbType.String, 50, "sptm").Value = dqls_table.Rows[i]["sptm"];
                            cmd.Parameters.Add("@sphh", DbType.String, 50, "sphh").Value = dqls_table.Rows[i]["sphh"];
                            cmd.Parameters.Add("@spdw", DbType.String, 50, "spdw").Value = dqls_table.Rows[i]["spdw"];
                            cmd.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = dqls_table.Rows[i]["spgg"];
                            cmd.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value = lsdh;
                            cmd.Parameters.Add("@CKDateTime", DbType.DateTime, 4, "CKDateTime").Value = DBNull.Value;
                            cmd.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = dqls_table.Rows[i]["spzl_id"];
                            cmd.Parameters.Add("@spdl_id", DbType.Int32, 4, "spdl_id").Value = dqls_table.Rows[i]["spdl_id"];
                            cmd.Parameters.Add("@SPLSJ", DbType.Double, 8, "SPLSJ").Value = dqls_table.Rows[i]["SPLSJ"];
                            cmd.Parameters.Add("@cbjhj", DbType.Double, 8, "cbjhj").Value = dqls_table.Rows[i]["cbjhj"];
                            cmd.Parameters.Add("@SPSL", DbType.Double, 8, "SPSL").Value = dqls_table.Rows[i]["SPSL"];
                            cmd.Parameters.Add("@xsje", DbType.Double, 8, "xsje").Value = dqls_table.Rows[i]["xsje"];
                            cmd.Parameters.Add("@SPJE", DbType.Double, 8, "SPJE").Value = dqls_table.Rows[i]["SPJE"];
                            cmd.Parameters.Add("@hy_id", DbType.Int32, 4, "hy_id").Value = dqls_table.Rows[i]["hy_id"];
                            cmd.Parameters.Add("@YGH_id", DbType.Int32, 4, "YGH_id").Value = dqls_table.Rows[i]["YGH_id"];

                            cmd.Parameters.Add("@sm", DbType.String, 500, "sm").Value = dqls_table.Rows[i]["sm"];
                            cmd.Parameters.Add("@xscb", DbType.Double, 8, "xscb").Value = dqls_table.Rows[i]["xscb"];
                            cmd.Parameters.Add("@tj", DbType.Boolean, 1, "tj").Value = dqls_table.Rows[i]["tj"];
                            cmd.Parameters.Add("@zdlsj", DbType.Double, 8, "zdlsj").Value = dqls_table.Rows[i]["zdlsj"];

                            cmd.Parameters.Add("@jf", DbType.Int32, 4, "jf").Value = dqls_table.Rows[i]["jf"];
                            cmd.Parameters.Add("@spjg_id", DbType.Int32, 4, "spjg_id").Value = dqls_table.Rows[i]["spjg_id"];
                            cmd.Parameters.Add("@kyjf", DbType.Boolean, 1, "kyjf").Value = dqls_table.Rows[i]["kyjf"];
                            cmd.Parameters.Add("@kc", DbType.Double, 8, "kc").Value = dqls_table.Rows[i]["kc"];
                            cmd.Parameters.Add("@zk", DbType.Double, 8, "zk").Value = dqls_table.Rows[i]["zk"];
                            cmd.Parameters.Add("@zp_id", DbType.Int32, 4, "zp_id").Value = dqls_table.Rows[i]["zp_id"];
                            cmd.Parameters.Add("@xl_id", DbType.Int32, 4, "xl_id").Value = dqls_table.Rows[i]["xl_id"];
                            cmd.Parameters.Add("@spkh", DbType.String, 50, "spkh").Value = dqls_table.Rows[i]["spkh"];
                            cmd.Parameters.Add("@spsize", DbType.String, 50, "spsize").Value = dqls_table.Rows[i]["spsize"];
                            cmd.Parameters.Add("@abcl", DbType.Boolean, 1, "abcl").Value = dqls_table.Rows[i]["abcl"];

                            cmd.ExecuteNonQuery();
                        }
                    }
                }

                return true;
            }
            catch (Exception er)
            {
                return false;
            }
        }

        #endregion

        #region （初始化零售销售临时表表）

        /// <summary>
        /// 删除零售临时表
        /// </summary>
        /// <returns>删除的记录数</returns>
        public Int32 DelQTLSTB()
        {
            try
            {
                // Removes every row of QTLS_Table regardless of rkdh and returns the affected-row
                // count, or 0 on error.
                String strsql = String.Format("delete  from QTLS_Table");

                SQLiteCommand cmd = new SQLiteCommand(strsql, con);
                Int32 result = cmd.ExecuteNonQuery();

                return result;
            }
            catch (Exception er)
            {
                return 0;
            }
        }

        /// <summary>
        /// 得到折扣表
        /// </summary>
        public void IniQTLSTable()
        {
            try
            {
                // When JCZB1 fails, the method shows a message and returns, leaving the discount
                // settings, TBState and the table as they were.
                if (!JCZB1()) 
                {
                    MessageBox.Show("请查检加密锁是否插好", "提示！");
                    return;
                }
                xszkclass.con = con;
                xszkclass.IniXSZK();

                TBState = 0;
                // Reset drops both rows and columns. Until the Fill in GetCurrentTB adds columns
                // again, the Insert methods throw when they set a column by name and return 0 from
                // their catch.
                dqls_table.Clear();
                dqls_table.Reset();

                // The three handlers keep TBState and the FlashYSZQ callback in step with edits:
                // Row_Changed for adds and changes, Row_Deled for deletes, and dqls_TableCleared
                // for Clear.
                dqls_table.RowChanged += new DataRowChangeEventHandler(Row_Changed);
                dqls_table.RowDeleted += new DataRowChangeEventHandler(Row_Deled);
                dqls_table.TableCleared += new DataTableClearEventHandler(dqls_TableCleared);
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "提示！");
                return;
            }
        }


        /// <summary>
        /// Only refreshes through FlashYSZQ; TBState is set by whoever called Clear.
        /// </summary>
        private void dqls_TableCleared(object sender, DataTableClearEventArgs e)
        {
            if (FlashYSZQ!= null)
            {
                FlashYSZQ(); 
            }
        }

        /// <summary>
        /// AcceptChanges turns rows marked Deleted into real removals, so Rows.Count afterwards
        /// counts live lines only, and TBState drops to 0 when the last line goes. Pending adds and
        /// edits on other rows are committed at the same time.
        /// </summary>
        private void Row_Deled(object sender, DataRowChangeEventArgs e)
        {
            try
            {
                dqls_table.AcceptChanges();
                if (dqls_table.Rows.Count == 0)
                {
                    TBState = 0;
                }
                if (FlashYSZQ!= null)
                {
                    FlashYSZQ(); 
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "提示！");
            }
            
        }

        /// <summary>
        /// Commits all pending row states in dqls_table, which removes rows marked Deleted.
        /// </summary>
        private void QTLSTableRowDel(object sender, DataRowChangeEventArgs e)
        {
            try
            {
                DataRow row = e.Row;
                dqls_table.AcceptChanges();
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "提示！");
            }
        }

        /// <summary>
        /// RowChanged also fires with Commit and Rollback actions, for instance from the
        /// AcceptChanges calls elsewhere. Only Add, Change and Delete mark the ticket as edited and
        /// trigger a refresh.
        /// </summary>
        private void Row_Changed(object sender, DataRowChangeEventArgs e)
        {
            try
            {
                if (e.Action.Equals(DataRowAction.Add)
                 || e.Action.Equals(DataRowAction.Change)
                 || e.Action.Equals(DataRowAction.Delete))
                {
                    TBState = 1;
                    if (FlashYSZQ != null)
                    {
                        FlashYSZQ(); 
                    }

                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "提示！");
            }
        }

        /// <summary>
        /// 影响零售临时表
        /// </summary>
        /// <param name="selrow">删除行数</param>
        /// <returns>void</returns>
        public void RowDel(Int32 selrow)
        {
        }
        #endregion

        #region 插入零售临时表

        /// <summary>
        /// 自动抹奏
        /// </summary>
        /// <param name="row">零售表行</param>
        private void ZJML(DataRow row)
        {
            // Sets xsje from dqlsj times SPSL. Without IsZJML it keeps two decimals: 3.33 × 3 =
            // 9.99, plus 0.001, rounds to 9.99. With IsZJML the product plus 0.01 is rounded to
            // one decimal (9.99 + 0.01 = 10.0), and dqlsj becomes that total over SPSL, round(10/3
            // + 0.001, 2) = 3.33. In that mode xsje no longer equals dqlsj × SPSL exactly. When
            // SPSL is 0, dqlsj becomes 0. Callers set dqlsj and SPSL first.
            try
            {
                double cz;

                // Math.Round rounds halves to even by default. The small addend moves values that
                // land on a half upward, so 2.345 is treated as 2.346 and gives 2.35.
                cz = Math.Round(Convert.ToDouble(row["dqlsj"]) * Convert.ToDouble(row["SPSL"]) + 0.001, 2);
                if (IsZJML == true)
                {
                    double mle;
                    double mlsj;

                    mle = Math.Round(Convert.ToDouble(row["dqlsj"]) * Convert.ToDouble(row["SPSL"]) + 0.01, 1);
                    mlsj = 0;
                    if (Convert.ToDouble(row["SPSL"]) != 0)
                    {
                        mlsj = Math.Round(mle / Convert.ToDouble(row["SPSL"]) + 0.001, 2);
                    }
                    row["dqlsj"] = mlsj;
                    row["xsje"] = mle;
                }
                else
                {
                    row["xsje"] = cz;
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "提示！");
            }
        }

        /// <summary>
        /// 从销售临时表中查找行
        /// </summary>
        /// <param name="spzl_id">商品资料ID</param>
        /// <returns>销售DataRow</returns>
        private DataRow CZdqls_tableRow(Int32 spzl_id, ref Int32 rowcount)
        {
            // Scans dqls_table from the top for the first row that is neither Deleted nor
            // Detached, has this spzl_id and has zp_id 0. It returns that row and puts its
            // zero-based index in rowcount. Gift rows (zp_id not 0) never match, so a sold line
            // and a gift line of the same item stay separate. spzl_id 0, no match or an exception
            // returns null and leaves rowcount unchanged.
            try
            {
                DataRow row = null;
                Boolean isok = false;
                Int32 ind = 0;

                if (spzl_id == 0)
                {
                    return row;
                }
                while (!isok && dqls_table.Rows.Count > ind)
                {
                    if (dqls_table.Rows.Count <= ind || dqls_table.Rows[ind].RowState == DataRowState.Detached || dqls_table.Rows[ind].RowState == DataRowState.Deleted)
                    {
                        ind++;
                    }
                    else if (Convert.ToInt32(dqls_table.Rows[ind]["spzl_id"]) == spzl_id && Convert.ToInt32(dqls_table.Rows[ind]["zp_id"]) == 0)
                    {
                        rowcount = ind;
                        row = dqls_table.Rows[ind];
                        isok = true;
                    }
                    else
                    {
                        ind++;
                        if (ind >= dqls_table.Rows.Count)
                        {
                            isok = true;
                            row = null;
                        }
                    }

                }
                return row;
            }
            catch (Exception er)
            {
                return null;
            }
        }

        /// <summary>
        /// 往零售临时表中插入记录
        /// </summary>
        /// <param name="spzl_id">商品资料ID</param>
        /// <param name="hy_id">会员ID</param>
        /// <param name="yg_id">员工ID</param>
        /// <param name="lsh">流水单号</param>
        /// <returns>行号</returns>
        public Int32 InsertQDLSTable(Int32 spzl_id, Int32 hy_id, double lssl, String lsh, Int32 yg_id
            , double hyzk, Boolean czhy)
        {
            // Returns -1 when spzl_id is 0 and 0 on an exception. Otherwise it returns a one-based
            // row position: the merged line's index plus 1, or the row count after an add, which
            // is the new last row's position.
            try
            {
                Int32 selrow = -1;

                if (spzl_id == 0)
                {
                    return selrow;
                }

                DataRow row = CZdqls_tableRow(spzl_id, ref selrow);
                if (row != null)
                {//重复记录就修改
                    // An existing line only gains quantity; its dqlsj stays as it was priced when
                    // the line was added. Example: 1 + 0.5 + 0.00001, rounded at four places,
                    // gives 1.5.
                    row["SPSL"] = Math.Round(Convert.ToDouble(row["SPSL"]) + lssl + 0.00001, 4);
                    // ZJML runs after the quantity change so that xsje follows the new SPSL. SPJE
                    // and xscb are both cbjhj × SPSL and use the cbjhj stored when the line was
                    // first added.
                    ZJML(row);
                    row["SPJE"] = Math.Round(Convert.ToDouble(row["cbjhj"]) * Convert.ToDouble(row["SPSL"]) + 0.001, 2);
                    row["xscb"] = Math.Round(Convert.ToDouble(row["cbjhj"]) * Convert.ToDouble(row["SPSL"]) + 0.001, 2);
                    // Points are xsje over xfjf with no rounding here: xsje 99 and xfjf 10 give
                    // 9.9. AddSPCKTable later truncates the same ratio when it sums points.
                    if (Convert.ToBoolean(row["kyjf"]))
                    {
                        row["jf"] = Convert.ToDouble(row["xsje"]) / xszkclass.xfjf;
                    }
                    return selrow + 1;
                }

                //不存在该商品就新建加入
                row = dqls_table.NewRow();
                // A new line starts from the caller's staff, member, ticket number and quantity.
                // hy_id has to be set before GetSPDQLSJ, which reads it to decide whether member
                // prices apply.
                row["YGH_id"] = yg_id;
                row["hy_id"] = hy_id;
                row["rkdh"] = lsh;
                row["SPSL"] = lssl;
                // SetQDLSForSPZL copies the item and its price columns from spzl_table and
                // spjg_table into the row. The pricing below relies on SPLSJ, spjg_id, spzl_id and
                // abcl being filled.
                SetQDLSForSPZL(row, spzl_id);

                //获取商品对应的折扣价
                double price;
                // GetSPDQLSJ returns the lowest of the applicable prices and also writes tj into
                // the row.
                price = GetSPDQLSJ(hyzk, czhy, row);

                row["dqlsj"] = price;
                if (Convert.ToDouble(row["SPLSJ"]) != 0)
                {
                    // zk is the price as a whole percentage of SPLSJ, rounded to two places before
                    // scaling: 85 over 100 gives 0.85, stored as 85.
                    row["zk"] = Math.Round(price / Convert.ToDouble(row["SPLSJ"]), 2) * 100;
                }
                else
                {
                    row["zk"] = 0;
                }

                //如果自动抹零，销售金额要做抹零处理
                ZJML(row);
 
                // Cost is read from SPCK_Table only after pricing. SPJE and xscb are both set to
                // cbjhj × SPSL, and kc receives the current stock total.
                SetQDLSForXSCB(row, spzl_id);

                Double tmp = Math.Round(Convert.ToDouble(row["cbjhj"]) * Convert.ToDouble(row["SPSL"]) + 0.001, 2);
                row["SPJE"] = tmp;
                row["xscb"] = tmp;

                // kyjf comes from the price table's jf through a left join, so it is DBNull when
                // the item has no price row. That case gives 0 points.
                if (!Convert.IsDBNull(row["kyjf"]) && Convert.ToBoolean(row["kyjf"]))
                {
                    row["jf"] = Convert.ToDouble(row["xsje"]) / xszkclass.xfjf;
                }
                else
                {
                    row["jf"] = 0;
                }
                // zp_id 0 marks a normal line, which lets CZdqls_tableRow merge the next scan of
                // the same item into it.
                row["zp_id"] = 0;

                // Adding the row fires RowChanged with Add, which sets TBState to 1 and runs
                // FlashYSZQ.
                dqls_table.Rows.Add(row);
                selrow = dqls_table.Rows.Count;

                return selrow;
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "提示！");
                return 0;
            }
        }

        /// <summary>
        /// 往零售临时表中插入记录
        /// </summary>
        /// <param name="spzl_id">商品资料ID</param>
        /// <param name="hy_id">会员ID</param>
        /// <param name="yg_id">员工ID</param>
        /// <param name="lsh">流水单号</param>
        /// <returns>行号</returns>
        public Int32 InsertSJDDToQDLSTable(Int32 spzl_id, Int32 hy_id, double lssl, String lsh, Int32 yg_id
      , double hyzk, Boolean czhy, double sj, Boolean isxj)
        {
            // Same flow as InsertQDLSTable, except that a new line takes the price sj given by the
            // caller instead of calling GetSPDQLSJ, so tj stays as copied from spjg_table. A merge
            // into an existing line keeps that line's dqlsj and does not use sj.
            try
            {
                Int32 selrow = -1;

                if (spzl_id == 0)
                {
                    return selrow;
                }

                DataRow row = CZdqls_tableRow(spzl_id, ref selrow);
                if (row != null)
                {//重复记录就修改
                    row["SPSL"] = Math.Round(Convert.ToDouble(row["SPSL"]) + lssl + 0.00001, 4);
                    ZJML(row);
                    row["SPJE"] = Math.Round(Convert.ToDouble(row["cbjhj"]) * Convert.ToDouble(row["SPSL"]) + 0.001, 2);
                    row["xscb"] = Math.Round(Convert.ToDouble(row["cbjhj"]) * Convert.ToDouble(row["SPSL"]) + 0.001, 2);
                    if (Convert.ToBoolean(row["kyjf"]))
                    {
                        row["jf"] = Convert.ToDouble(row["xsje"]) / xszkclass.xfjf;
                    }
                    return selrow + 1;
                }

                //不存在该商品就新建加入
                row = dqls_table.NewRow();
                row["YGH_id"] = yg_id;
                row["hy_id"] = hy_id;
                row["rkdh"] = lsh;
                row["SPSL"] = lssl;
                SetQDLSForSPZL(row, spzl_id);


                //获取商品对应的折扣价
                double price = sj;
                double zdj = Convert.ToDouble(row["zdlsj"]);
                // With isxj set, a price below zdlsj is refused: zdlsj 50 and sj 45 return 0, and
                // the row is never added. zdlsj is 0 when the item has no SPZDLSJ, and then any
                // price passes.
                if (isxj && price < zdj)
                {
                    return 0;
                }

                row["dqlsj"] = price;
                if (Convert.ToDouble(row["SPLSJ"]) != 0)
                {
                    row["zk"] = Math.Round(price / Convert.ToDouble(row["SPLSJ"]), 2) * 100;
                }
                else
                {
                    row["zk"] = 0;
                }

                
                ZJML(row);

                SetQDLSForXSCB(row, spzl_id);

                Double tmp = Math.Round(Convert.ToDouble(row["cbjhj"]) * Convert.ToDouble(row["SPSL"]) + 0.001, 2);
                row["SPJE"] = tmp;
                row["xscb"] = tmp;

                if (!Convert.IsDBNull(row["kyjf"]) && Convert.ToBoolean(row["kyjf"]))
                {
                    row["jf"] = Convert.ToDouble(row["xsje"]) / xszkclass.xfjf;
                }
                else
                {
                    row["jf"] = 0;
                }
                row["zp_id"] = 0;

                dqls_table.Rows.Add(row);
                selrow = dqls_table.Rows.Count;

                return selrow;
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "提示！");
                return 0;
            }
        }

        #endregion

        #region（插入商品时连接数据库）

        /// <summary>
        /// 查找商品信息并连接数据库
        /// </summary>
        /// <param name="spzl_id">商品资料ID</param>
        /// <returns></returns>
        private Boolean SetQDLSForSPZL(DataRow row, int spzl_id)
        {
            // Reads one item joined to its price row and copies names, codes, ids, tj, sm (from
            // SPZPSM), kyjf (from jf), SPLSJ and zdlsj into row. A null SPLSJ or SPZDLSJ becomes
            // 0; other columns keep DBNull when the join finds no price row. Returns false for
            // spzl_id 0, an unknown item or an error. The reader and command are closed in
            // finally, and only the outer catch shows a message.
            try
            {
                string sqlstr;
                SQLiteDataReader sqlrd = null;

                sqlstr = null;
                if (spzl_id != 0)
                {
                    sqlstr = String.Format("Select a.[id] as spzl_id,a.[spmc],a.[sptm],a.[sphh],a.[spgg],a.[spdw],a.[spkh],a.[spsize],a.[spdl_id],a.[spjg_id],a.[xl_id], b.[SPLSJ],b.[HYJ],b.[SPZPSM],b.[SPDQZKJ],b.[SPZDLSJ],b.[jf],b.[tj],a.[abcl]  From spzl_table  as a  left join spjg_table as b on b.[id]=a.[spjg_id] where a.id={0}", spzl_id.ToString());
                }
                else
                {
                    return false;
                }

                SQLiteCommand cmd = new SQLiteCommand();
                try
                {
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sqlstr;
                    sqlrd = cmd.ExecuteReader();
                    if (sqlrd.HasRows == false)
                    {
                        sqlrd.Close();
                        return false;
                    }
                    while (sqlrd.Read())
                    {
                        row["spzl_id"] = sqlrd["spzl_id"];
                        row["spmc"] = sqlrd["spmc"];
                        row["sptm"] = sqlrd["sptm"];
                        row["sphh"] = sqlrd["sphh"];
                        row["spdw"] = sqlrd["spdw"];
                        row["spgg"] = sqlrd["spgg"];
                        row["spkh"] = sqlrd["spkh"];
                        row["spsize"] = sqlrd["spsize"];
                        row["spdl_id"] = sqlrd["spdl_id"];
                        row["spjg_id"] = sqlrd["spjg_id"];
                        row["tj"] = sqlrd["tj"];

                        row["sm"] = sqlrd["SPZPSM"];
                        row["kyjf"] = sqlrd["jf"];
                        if (Convert.IsDBNull(sqlrd["SPLSJ"]))
                        {
                            row["SPLSJ"] = 0;
                        }
                        else
                        {
                            row["SPLSJ"] = sqlrd["SPLSJ"];
                        }

                        if (Convert.IsDBNull(sqlrd["SPZDLSJ"]))
                        {
                            row["zdlsj"] = 0;
                        }
                        else
                        {
                            row["zdlsj"] = sqlrd["SPZDLSJ"];
                        }

                        row["xl_id"] = sqlrd["xl_id"];
                        row["abcl"] = sqlrd["abcl"];

                    
                    }
                    sqlrd.Close();

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
                finally
                {
                    if (sqlrd != null)
                    {
                        sqlrd.Close();
                    }
                    cmd.Dispose();
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "提示！");
                return false;
            }
        }

        /// <summary>
        /// 查找商品信息并连接数据库
        /// </summary>
        /// <param name="spzl_id">商品资料ID</param>
        /// <returns></returns>
        private Boolean SetQDLSForXSCB(DataRow row, int spzl_id)
        {
            // Derives stock and average cost for the item from its SPCK_Table ledger rows. kc is
            // the rounded sum of SPSL. cbjhj is the sum of spje over the sum of SPSL, or 0 when
            // that stock is zero or less. Example: rows (SPSL 10, spje 50) and (SPSL -4, spje -20)
            // give kc 6 and cbjhj round(30/6, 2) = 5. An aggregate without GROUP BY returns one
            // row even with no match, with null sums, and these become kc 0 and cbjhj 0.
            try
            {
                string sqlstr;
                SQLiteDataReader sqlrd;

                sqlstr = null;
                if (spzl_id != 0)
                {

                    sqlstr = String.Format("select  a.spzl_id ,round(sum(a.SPSL),4) as [kc],sum(round(a.spje,2)) as [kcje] ,ifnull((case when sum(a.SPSL)<=0  then 0 else round(sum(a.spje)/sum(a.SPSL),2) end),0) as pjjj  From spck_table as a   where a.[spzl_id] ={0}", spzl_id.ToString());

                }
                else
                {
                    return false;
                }

                SQLiteCommand cmd = new SQLiteCommand();
                try
                {
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sqlstr;
                    sqlrd = cmd.ExecuteReader();
                    if (sqlrd.HasRows == false)
                    {
                        sqlrd.Close();
                        return false;
                    }
                    while (sqlrd.Read())
                    {
                        if (!Convert.IsDBNull(sqlrd["kc"]))
                        {
                            row["kc"] = sqlrd["kc"];
                        }
                        else
                        {
                            row["kc"] = 0;
                        }
                        if (Convert.IsDBNull(sqlrd["pjjj"]))
                        {
                            row["cbjhj"] = 0;
                        }
                        else
                        {
                            row["cbjhj"] = sqlrd["pjjj"];
                        }
                    }
                    sqlrd.Close();

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "提示！");
                return false;
            }
        }

        /// <summary>
        /// Starts from SPLSJ (0 if null) and lowers it through the price rules in a fixed order:
        /// SPDQZKJ, the qc rate, the member price HYJ, the cz rate for czhy members, then the hyzk
        /// rate. Example: SPLSJ 100, SPDQZKJ 90, qczk 0.85, and a member with HYJ 80 and hyzk 0.9
        /// go 100 → 90 → 85 → 80. The hyzk price of 90 does not lower it further, so the result is
        /// 80. On error it shows a message and returns 0.
        /// </summary>
        private Double GetSPDQLSJ(double hyzk, Boolean czhy, DataRow row)
        {
            try
            {
                double price = 0;

                if (row["SPLSJ"] != Convert.DBNull)
                {
                    price = Math.Round(Convert.ToDouble(row["SPLSJ"]),2);
                }

                double dqlsj = price;

                // dq comes straight from SPJG_Table.SPDQZKJ. A missing price row yields 0, which
                // is skipped in the minimum below.
                Double dq = GetDQLSJ(Convert.ToInt32(row["spjg_id"]));

                double price1 = price;
                double price2 = price;
                double price3 = price;
                double hyj = price;

                // tj is replaced with GetIsTJ's value from spzl_table.bztxtime. The qc and cz
                // rules below read it back with Convert.ToBoolean.
                row["tj"] = GetIsTJ(Convert.ToInt32(row["spzl_id"]));

                if (xszkclass.qc)
                {
                    // With qczktj off, the qc rate applies to every item; with it on, only to rows
                    // whose tj is false. The cz rate below works the other way round: with
                    // czhyzltj on, it applies only where tj is true.
                    if (xszkclass.qczktj == false)
                    {
                        price1 = Math.Round(xszkclass.qczk * Convert.ToDouble(row["SPLSJ"]), 2);
                    }
                    else if (!Convert.ToBoolean(row["tj"]))
                    {
                        price1 = Math.Round(xszkclass.qczk * Convert.ToDouble(row["SPLSJ"]), 2);
                    }
                }

                Boolean abcl = Convert.ToBoolean(row["abcl"]);
                // abcl true keeps both the cz rate and the hyzk rate away from the item; SPDQZKJ,
                // the qc rate and HYJ still apply.
                if (abcl == false)
                {
                    if (czhy && xszkclass.cz == true)
                    {
                        if (xszkclass.czhyzltj == false)
                        {
                            price2 = Math.Round(xszkclass.czhyzk * Convert.ToDouble(row["SPLSJ"]), 2);

                        }
                        else if (Convert.ToBoolean(row["tj"]))
                        {
                            price2 = Math.Round(xszkclass.czhyzk * Convert.ToDouble(row["SPLSJ"]), 2);
                        }
                    }
                }

                // Member prices depend on the row's hy_id: with hy_id 0, neither hyzk nor HYJ is
                // used. A hyzk of 1 or more is not applied.
                if (Convert.ToInt32(row["hy_id"]) != 0)
                {
                    if (abcl == false && hyzk < 1)
                    {
                        price3 = Math.Round(hyzk * Convert.ToDouble(row["SPLSJ"]), 2);
                    }

                    // The member price from SPJG_Table is taken as is. A missing row or an
                    // exception yields 0, which is skipped in the minimum below.
                    hyj = GetHYJ(Convert.ToInt32(row["spjg_id"]));
                }

                // Each test only lowers the running value, so the result is the minimum of the
                // candidates that apply. A dq or hyj of 0 means no such price and is skipped,
                // while price1 to price3 default to the rounded SPLSJ when their rule is off.
                if (dq > 0 && dqlsj > dq)
                {
                    dqlsj = dq;
                }
                if (dqlsj > price1)
                {
                    dqlsj = price1;
                }
                if (hyj > 0 && dqlsj > hyj)
                {
                    dqlsj = hyj;
                }
                if (dqlsj > price2)
                {
                    dqlsj = price2;
                }
                if (dqlsj > price3)
                {
                    dqlsj = price3;
                }

                return dqlsj;
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "提示！");
                return 0;
            }
        }

        /// <summary>
        /// 获取商品的最低售价
        /// </summary>
        /// <param name="spjg_id">商品价格体系ID</param>
        /// <returns></returns>
        private Double GetDQLSJ(Int32 spjg_id)
        {
            try
            {
                SQLiteDataReader sqlrd;
                Double dq = 0;

                string sqlstr = String.Format("select SPDQZKJ from SPJG_Table where id={0}", spjg_id);
                using (SQLiteCommand cmd = new SQLiteCommand(sqlstr, con))
                {
                    sqlrd = cmd.ExecuteReader();
                    if (sqlrd.HasRows == false)
                    {
                        sqlrd.Close();
                        return 0;
                    }
                    while (sqlrd.Read())
                    {
                        dq = Convert.ToDouble(sqlrd["SPDQZKJ"]);
                    }
                    sqlrd.Close();

                    return dq;
                }
            }
            catch (Exception er)
            {

                return 0;
            }
        }

        /// <summary>
        /// 获取商品的会员价
        /// </summary>
        /// <param name="spjg_id">商品价格体系ID</param>
        /// <returns></returns>
        private Double GetHYJ(Int32 spjg_id)
        {
            // Same lookup as GetDQLSJ, for the HYJ column. A result of 0 means no member price,
            // and GetSPDQLSJ skips it.
            try
            {
                SQLiteDataReader sqlrd;
                Double hyj = 0;

                string sqlstr = String.Format("select HYJ from SPJG_Table where id={0}", spjg_id);
                using (SQLiteCommand cmd = new SQLiteCommand(sqlstr, con))
                {
                    sqlrd = cmd.ExecuteReader();
                    if (sqlrd.HasRows == false)
                    {
                        sqlrd.Close();
                        return 0;
                    }
                    while (sqlrd.Read())
                    {
                        hyj = Convert.ToDouble(sqlrd["HYJ"]);
                    }
                    sqlrd.Close();

                    return hyj;
                }
            }
            catch (Exception er)
            {
                return 0;
            }
        }

        /// <summary>
        /// 获取商品的库存
        /// </summary>
        /// <param name="spzl_id">商品资料ID</param>
        /// <returns>商品库存</returns>
        public double GetKC(Int32 spzl_id)
        {
            // Returns the current stock of one item as the sum of SPCK_Table SPSL, rounded to four
            // places. Gives 0 for spzl_id 0, for no ledger rows (the null sum) or for any error.
            // It matches the kc that SetQDLSForXSCB writes into a row.
            try
            {
                double kc = 0;
                String sqlstr;
                SQLiteDataReader sqlrd;

                sqlstr = null;
                if (spzl_id != 0)
                {
                    sqlstr = String.Format(
                        "select  a.spzl_id ,round(sum(a.SPSL),4) as [kc]  From spck_table as a   where a.[spzl_id] ={0}",
                        spzl_id.ToString());
                }
                else
                {
                    return 0;
                }

                SQLiteCommand cmd = new SQLiteCommand();
                try
                {
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sqlstr;
                    sqlrd = cmd.ExecuteReader();
                    if (sqlrd.HasRows == false)
                    {
                        sqlrd.Close();

                        return 0;
                    }
                    while (sqlrd.Read())
                    {
                        if (!Convert.IsDBNull(sqlrd["kc"]))
                        {
                            kc = Convert.ToDouble(sqlrd["kc"]);
                        }
                        else
                        {
                            kc = 0;
                        }
                    }
                    sqlrd.Close();

                    return kc;
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            catch (Exception er)
            {
                return 0;
            }
        }

        /// <summary>
        /// 获取商品的是否特价商品 此种做法会影响运行效率，再用此段时影响到运行效率
        /// </summary>
        /// <param name="spzl_id">商品资料ID</param>
        private int GetIsTJ(Int32 spzl_id)
        {
            // Returns spzl_table.bztxtime for the item as an integer. Gives 0 when the value is
            // null, the item is missing or anything fails. GetSPDQLSJ stores the result in the
            // row's tj column.
            try
            {
                Int32 kc = 0;
                String sqlstr;
                SQLiteDataReader sqlrd;

                sqlstr = null;
                if (spzl_id != 0)
                {
                    sqlstr = String.Format(
                        "select  bztxtime   From spzl_table  where id ={0}", spzl_id.ToString());
                }
                else
                {
                    return 0;
                }

                SQLiteCommand cmd = new SQLiteCommand();
                try
                {
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sqlstr;
                    sqlrd = cmd.ExecuteReader();
                    if (sqlrd.HasRows == false)
                    {
                        sqlrd.Close();

                        return 0;
                    }
                    while (sqlrd.Read())
                    {
                        if (!Convert.IsDBNull(sqlrd["bztxtime"]))
                        {
                            kc = Convert.ToInt32(sqlrd["bztxtime"]);
                        }
                        else
                        {
                            kc = 0;
                        }
                    }
                    sqlrd.Close();

                    return kc;
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            catch (Exception er)
            {
                return 0;
            }
        }
        #endregion

        #region （重新设置零售临时表）

        /// <summary>
        /// 重新设置零售临时表，为了极速结算
        /// </summary>
        /// <param name="hy_id">会员ID</param>
        public void ReSetQDLSTable(Int32 hy_id, double hyzk, Boolean czhy)
        {
            try
            {
                // Reprices the lines already on the ticket for a new member, hyzk and czhy. Each
                // normal line gets a fresh dqlsj, zk, xsje and jf, while SPSL, SPJE and xscb stay
                // as they are. Any exception ends the loop through the silent catch, leaving
                // earlier rows repriced and later ones untouched.
                Int32 count = dqls_table.Rows.Count;
                DataRow tmprow;
                for (Int32 i = 0; i < count; i++)
                {
                    // Every line takes the new member. Gift lines keep their price and zp_id, so
                    // the sent-quantity update still runs when the ticket is saved.
                    tmprow = dqls_table.Rows[i];
                    tmprow["hy_id"] = hy_id;
                    if (Convert.ToInt32(tmprow["zp_id"]) != 0)
                    {
                        continue;
                    }

                    //获取商品对应的折扣价
                    double price = GetSPDQLSJ(hyzk, czhy, tmprow);

                    // hy_id was written first, so GetSPDQLSJ sees the new member when it decides
                    // on HYJ and the hyzk rate. ZJML then rebuilds xsje from the new dqlsj.
                    tmprow["dqlsj"] = price;
                    if (Convert.ToDouble(tmprow["SPLSJ"]) != 0)
                    {
                        tmprow["zk"] = Math.Round(price / Convert.ToDouble(tmprow["SPLSJ"]), 2) * 100;
                    }
                    else
                    {
                        tmprow["zk"] = 0;
                    }
                    ZJML(tmprow);

                    if (!Convert.IsDBNull(tmprow["kyjf"]) && Convert.ToBoolean(tmprow["kyjf"]))
                    {
                        tmprow["jf"] = Convert.ToDouble(tmprow["xsje"]) / xszkclass.xfjf;
                    }
                    else
                    {
                        tmprow["jf"] = 0;
                    }
                }
            }
            catch (Exception er)
            {
            }
        }
        #endregion

        #region （保存销售及扣减库存）

        /// <summary>
        /// 保存销售小票
        /// </summary>
        /// <param name="lsh">流水单号</param>
        /// <param name="yg_id">员工ID</param>
        /// <param name="hy_id">会员ID</param>
        /// <param name="thdh_id">提货单ID</param>
        /// <param name="ss">实收</param>
        /// <param name="xjje">现金金额</param>
        /// <param name="ylje">银联金额</param>
        /// <param name="kfje">扣费金额</param>
        /// <param name="ys">应收</param>
        /// <param name="dj">等价</param>
        /// <param name="sm">说明</param>
        /// <returns>SPXST_Table ID</returns>
        private Int32 AddSPQTXS(String lsh, Int32 yg_id, Int32 hy_id, Int32 thdh_id, Double ss, Double xjje, Double ylje
            , double kfje, Double ys, Double dj, string sm)
        {
            // Writes the ticket header to SPQTXS_Table and returns its id, found as the largest id
            // among headers with this QTLSH, so a repeated ticket number gives the newest header.
            // Returns 0 when the insert affects no row or on an exception, after a message box.
            string sqlstr;
            SQLiteDataReader sqlrd;
            Int32 spqtxs_id;

            try
            {
                // The point totals shown on the receipt are cleared at the start of every
                // checkout, so a checkout that fails later reports 0 instead of the previous
                // ticket's points.
                jzhyzjf = 0;
                bcjf = 0;

                using (SQLiteCommand cmd = new SQLiteCommand("INSERT INTO SPQTXS_Table (QTLSH,yg_id,HY_id,thdh_id,ss,xjje,ylje,kfje,sm,Time,ys,dj) VALUES (@QTLSH,@yg_id,@HY_id,@thdh_id,@ss,@xjje,@ylje,@kfje,@sm,@Time,@ys,@dj)", con))
                {
                    cmd.Parameters.Add("@QTLSH", DbType.String, 50, "QTLSH").Value = lsh;
                    cmd.Parameters.Add("@yg_id", DbType.Int32, 4, "yg_id").Value = yg_id;
                    cmd.Parameters.Add("@HY_id", DbType.Int32, 4, "HY_id").Value = hy_id;
                    cmd.Parameters.Add("@thdh_id", DbType.Int32, 4, "thdh_id").Value = thdh_id;
                    cmd.Parameters.Add("@ss", DbType.Double, 8, "ss").Value = ss;
                    cmd.Parameters.Add("@xjje", DbType.Double, 8, "xjje").Value = xjje;
                    cmd.Parameters.Add("@ylje", DbType.Double, 8, "ylje").Value = ylje;
                    cmd.Parameters.Add("@kfje", DbType.Double, 8, "kfje").Value = kfje;
                    cmd.Parameters.Add("@sm", DbType.String, 50, "sm").Value = sm;
                    // Time is stored as yyyy-MM-dd HH:mm:ss text. GetQXData compares it as text
                    // against the same format, so text order and time order agree.
                    cmd.Parameters.Add("@Time", DbType.DateTime, 4, "Time").Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    cmd.Parameters.Add("@ys", DbType.Double, 8, "ys").Value = ys;
                    cmd.Parameters.Add("@dj", DbType.Double, 8, "dj").Value = dj;
                    // A zero affected-row count returns 0 before the id lookup, so the caller
                    // stops before any ledger write.
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        return 0;
                    }
                }

                spqtxs_id = 0;
                sqlstr = "select max(id) as [id] FROM SPQTXS_Table where QTLSH = @QTLSH";
                using (SQLiteCommand cmd = new SQLiteCommand(sqlstr, con))
                {
                    cmd.Parameters.Add("@QTLSH", DbType.String, 50, "QTLSH").Value = lsh ?? String.Empty;
                    sqlrd = cmd.ExecuteReader();
                    if (sqlrd.HasRows == false)
                    {
                        sqlrd.Close();
                        return 0;
                    }
                    while (sqlrd.Read())
                    {
                        spqtxs_id = Convert.ToInt32(sqlrd["id"]);
                    }
                    sqlrd.Close();

                    return spqtxs_id;
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "提示！");
                return 0;
            }
        }

        /// <summary>
        /// 插入充值金额
        /// </summary>
        /// <param name="czje">充值金额</param>
        /// <param name="lsdh">SPXST_Table ID</param>
        /// <param name="czyy">充值原因1新会员初次充值，2消费充值，3会员充值</param>
        /// <param name="ygh_id">员工ID</param>
        /// <param name="hy_id">会员ID</param>
        /// <param name="CZTime">充值时间</param>
        /// <returns>true</returns>
        public Boolean InsterCZJE(Double czje, String lsdh, Int32 czyy, Int32 ygh_id, Int32 hy_id, String CZTime)
        {
            // Adds one row to QTKF_Table with the amount, reason code and ids, storing a null lsdh
            // as DBNull. Returns true only when the row was written; errors show a message and
            // return false. Checkout calls it with -kfje and reason 2.
            try
            {

                using (SQLiteCommand cmd = new SQLiteCommand("INSERT INTO QTKF_Table (czje,lsdh,czyy,ygh_id,hy_id,CZTime) VALUES (@czje,@lsdh,@czyy,@ygh_id,@hy_id,@CZTime)", con))
                {
                    if (lsdh == null)
                    {
                        cmd.Parameters.Add("@lsdh", DbType.String, 50, "lsdh").Value = DBNull.Value;
                    }
                    else
                    {
                        cmd.Parameters.Add("@lsdh", DbType.String, 50, "lsdh").Value = lsdh;
                    }
                    cmd.Parameters.Add("@CZTime", DbType.DateTime, 4, "CZTime").Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    cmd.Parameters.Add("@ygh_id", DbType.Int32, 4, "ygh_id").Value = ygh_id;
                    cmd.Parameters.Add("@hy_id", DbType.Int32, 4, "hy_id").Value = hy_id;
                    cmd.Parameters.Add("@czje", DbType.Double, 8, "czje").Value = czje;
                    cmd.Parameters.Add("@czyy", DbType.Int32, 4, "czyy").Value = czyy;
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "提示！");
                return false;
            }
        }

        /// <summary>
        /// 根据原因调整进出库数量
        /// </summary>
        /// <param name="ckyy">ck:出库原因1赠送2，销售3，领用5，报损6,退货7，盘亏9，其它10;入库：进货2，盘盈11，其它13,客户退回14</param>
        /// <param name="pjjj">平均进价</param>
        /// <param name="spje">出入库金额</param>
        /// <param name="spsl">出入库数量</param>
        /// <param name="xsje">销售金额</param>
        /// <param name="xscb">销售成本</param>
        void SetCRKValue(Int32 ckyy, double pjjj, double cbjhj, double spdqlsj, ref double spje, ref double spsl, ref double xsje, ref double xscb)
        {
            // Adjusts one ledger row's amounts in place by reason code ckyy. Codes 2, 3, 5 and 6
            // set xscb to pjjj × spsl and negate quantity and amount: code 2 with pjjj 5 and spsl
            // 3 gives xscb 15, spje -15, spsl -3. Codes 1, 9, 10 and 13 zero xsje and xscb without
            // negating. Codes 7 and 8 also negate spje and spsl. Code 11 sets xscb to -pjjj ×
            // spsl. Code 14 negates both with cost pjjj × spsl. Other codes pass values through.
            try
            {
                switch (ckyy)
                {
                    case 1://出库原因1赠送，
                        xsje = 0;
                        xscb = 0;

                        break;
                    case 2://出库原因2销售
                        xscb = pjjj * spsl;
                        spje = -xscb;
                        spsl = -spsl;
                        break;
                    case 3://出库原因3领用，常用于销售
                        xsje = 0;
                        xscb = pjjj * spsl;
                        spsl = -spsl;
                        spje = -xscb;
                        break;
                    case 5://出库原因5报损
                        xsje = 0;
                        xscb = pjjj * spsl;
                        spsl = -spsl;
                        spje = -xscb;
                        break;
                    // A returned line arrives with a negative spsl, for example -2 with pjjj 5.
                    // This gives xscb -10, spje 10 and spsl 2, so the ledger row adds stock back.
                    case 6://出库原因6退货
                        xscb = pjjj * spsl;
                        spje = -xscb;
                        spsl = -spsl;
                        break;
                    case 7://进货退货
                        xsje = 0;
                        xscb = 0;
                        spje = -spje;
                        spsl = -spsl;
                        break;
                    case 8://出库原因8?
                        xsje = 0;
                        xscb = 0;
                        spje = -spje;
                        spsl = -spsl;
                        break;
                    case 9://出库原因9盘亏
                        xsje = 0;
                        xscb = 0;
                        break;
                    case 10://出库原因10其它
                        xsje = 0;
                        xscb = 0;
                        break;
                    //以下是入库
                    case 11://出库原因11盘盈
                        xscb = -pjjj * spsl;
                        break;
                    case 13://出库原因13其它
                        xsje = 0;
                        xscb = 0;
                        break;
                    case 14://退货用

                        xscb = pjjj * spsl;
                        xsje = 0;
                        spsl = -spsl;
                        spje = -spje;
                        break;
                }
                // The 0.001 nudge applies to every code, negative values included: -15 + 0.001
                // rounds to -15.0, and -2.345 becomes -2.344, which rounds to -2.34.
                xscb = Math.Round(xscb + 0.001, 2);
                spje = Math.Round(spje + 0.001, 2);
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "提示！");
                return;
            }
        }

        /// <summary>
        /// 插入出库表
        /// </summary>
        /// <param name="sprktemp_tablerow">临时销售表中对应行数</param>
        /// <param name="spqtls_id">临时销售表ID</param>
        /// <param name="ygid">员工ID</param>
        /// <param name="rkdh">单号</param>
        /// <param name="ckyy">ck:出库原因1赠送2，销售3，领用5，报损6,退货7，盘亏9，其它10;入库：进货2，盘盈11，其它13,客户退回14</param>
        /// <param name="rkdata">时间</param>
        /// <returns>出库ID</returns>
        private Int32 InsterSPCK(Int32 sprktemp_tablerow, Int32 spqtls_id, Int32 ygid, string rkdh, Int32 ckyy, String rkdata)
        {
            // Builds one SPCK_Table row from dqls_table row sprktemp_tablerow. SPJE, xsje, SPSL
            // and cbjhj are read from the line, passed through SetCRKValue for reason ckyy, and
            // written with the line's item columns, the header id in spqtls_id, and rkdh (DBNull
            // when empty). Returns 0 when the insert affects nothing or anything throws, with no
            // message shown.
            SQLiteDataReader sqlrd;
            Int32 selrow = sprktemp_tablerow;

            try
            {
                double price = Convert.ToDouble(dqls_table.Rows[selrow]["SPJE"]);
                double xsje = Convert.ToDouble(dqls_table.Rows[selrow]["xsje"]);
                double xscb = 0;
                double spsl = Convert.ToDouble(dqls_table.Rows[selrow]["SPSL"]);
                double pjjj = Convert.ToDouble(dqls_table.Rows[selrow]["cbjhj"]);
                double cbjhj = Convert.ToDouble(dqls_table.Rows[selrow]["cbjhj"]);
                double dqlssj = Convert.ToDouble(dqls_table.Rows[selrow]["dqlsj"]);
                if (spsl != 0)
                {
                    dqlssj = Math.Round(xsje / spsl, 2);
                }

                SetCRKValue(ckyy, pjjj, cbjhj, dqlssj, ref price, ref spsl, ref xsje, ref xscb);



                string strsql = "INSERT INTO SPCK_Table (spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,spdl_id,bztime,CKYY,SPLSJ,cbjhj,SPSL,SPJE,GHS_id,YGH_id,rkysw,sm,spqtls_id,xsje,xscb,rkd_id,xl_id,spkh,spsize)  VALUES (@spmc,@sptm,@sphh,@spdw,@spgg,@rkdh,@CKDateTime,@spzl_id,@spdl_id,@bztime,@CKYY,@SPLSJ,@cbjhj,@SPSL,@SPJE,@GHS_id,@YGH_id,@rkysw,@sm,@spqtls_id,@xsje,@xscb,@rkd_id,@xl_id,@spkh,@spsize)";
                using (SQLiteCommand cmd = new SQLiteCommand(strsql, con))
                {
                    cmd.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = dqls_table.Rows[selrow]["spmc"];
                    cmd.Parameters.Add("@sptm", DbType.String, 50, "sptm").Value = dqls_table.Rows[selrow]["sptm"];
                    cmd.Parameters.Add("@sphh", DbType.String, 50, "sphh").Value = dqls_table.Rows[selrow]["sphh"];
                    cmd.Parameters.Add("@spdw", DbType.String, 50, "spdw").Value = dqls_table.Rows[selrow]["spdw"];
                    cmd.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = dqls_table.Rows[selrow]["spgg"];
                    if (String.IsNullOrEmpty(rkdh))
                    {
                        cmd.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value = DBNull.Value;
                    }
                    else
                    {
                        cmd.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value = rkdh;
                    }
                    cmd.Parameters.Add("@CKDateTime", DbType.DateTime, 4, "CKDateTime").Value = rkdata;
                    cmd.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = Convert.ToInt32(dqls_table.Rows[selrow]["spzl_id"]);
                    cmd.Parameters.Add("@spdl_id", DbType.Int32, 4, "spdl_id").Value = dqls_table.Rows[selrow]["spdl_id"];
                    cmd.Parameters.Add("@bztime", DbType.DateTime, 4, "bztime").Value = DBNull.Value;
                    cmd.Parameters.Add("@CKYY", DbType.Int32, 4, "CKYY").Value = ckyy;
                    cmd.Parameters.Add("@SPLSJ", DbType.Double, 8, "SPLSJ").Value = dqls_table.Rows[selrow]["SPLSJ"];
                    cmd.Parameters.Add("@cbjhj", DbType.Double, 8, "cbjhj").Value = dqls_table.Rows[selrow]["cbjhj"];
                    cmd.Parameters.Add("@SPSL", DbType.Double, 8, "SPSL").Value = spsl;
                    cmd.Parameters.Add("@xsje", DbType.Double, 8, "xsje").Value = xsje;
                    cmd.Parameters.Add("@SPJE", DbType.Double, 8, "SPJE").Value = price;
                    cmd.Parameters.Add("@xscb", DbType.Double, 8, "xscb").Value = xscb;
                    cmd.Parameters.Add("@GHS_id", DbType.Int32, 4, "GHS_id").Value = 0;
                    cmd.Parameters.Add("@YGH_id", DbType.Int32, 4, "YGH_id").Value = ygid;
                    cmd.Parameters.Add("@rkysw", DbType.Boolean, 1, "rkysw").Value = false;
                    cmd.Parameters.Add("@sm", DbType.String, 500, "sm").Value = dqls_table.Rows[selrow]["sm"];
                    cmd.Parameters.Add("@spqtls_id", DbType.Int32, 4, "spqtls_id").Value = spqtls_id;
                    cmd.Parameters.Add("@rkd_id", DbType.Int32, 4, "rkd_id").Value = DBNull.Value;
                    cmd.Parameters.Add("@xl_id", DbType.Int32, 4, "xl_id").Value = dqls_table.Rows[selrow]["xl_id"];
                    cmd.Parameters.Add("@spkh", DbType.String, 50, "spkh").Value = dqls_table.Rows[selrow]["spkh"];
                    cmd.Parameters.Add("@spsize", DbType.String, 50, "spsize").Value = dqls_table.Rows[selrow]["spsize"];

                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        return 0;
                    }
                }


                int id = 0;
                string sqlstr;
                // Reads the table-wide max(id) right after the insert and returns it as this row's
                // id.
                sqlstr = String.Format("select max(id) as [id] FROM SPCK_Table");
                using (SQLiteCommand cmd = new SQLiteCommand(sqlstr, con))
                {
                    sqlrd = cmd.ExecuteReader();
                    if (sqlrd.HasRows == false)
                    {
                        sqlrd.Close();

                        return 0;
                    }
                    while (sqlrd.Read())
                    {
                        id = Convert.ToInt32(sqlrd["id"]);
                    }
                    sqlrd.Close();

                    return id;
                }

            }
            catch (Exception er)
            {
                return 0;
            }
        }

        /// <summary>
        /// 出库时会出库
        /// </summary>
        /// <param name="spqtxs_id">xpsxs_id  销小票时为spqtxs_id,退货时为 thdh_id</param>
        /// <param name="hyid">会员ID</param>
        /// <param name="yg_id">员工ID</param>
        /// <param name="lsh">流水单号</param>
        /// <returns></returns>
        private Boolean AddSPCKTable(Int32 spqtxs_id, Int32 hyid, Int32 yg_id, string lsh)
        {
            // Writes a reason-2 ledger row for every line of dqls_table, in table order, under
            // header id spqtxs_id. For a member, each line with kyjf adds xsje / xfjf truncated
            // toward zero: xsje 99 and xfjf 10 count 9. Gift lines add their SPSL to the gift's
            // yssl. The first line that fails to write stops the loop and returns false, and lines
            // written before it, with their gift counts, remain.
            Int32 jf;
            String strsql;

            try
            {
                jf = 0;
                for (Int32 i = 0; i < dqls_table.Rows.Count; i++)
                {
                    if (InsterSPCK(i, spqtxs_id, yg_id, lsh, 2, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) > 0)
                    {
                        //加入会员积分计算
                        if (hyid != 0)
                        {
                            Int32 hyjf =0;
                            if (!Convert.IsDBNull(dqls_table.Rows[i]["kyjf"]) && Convert.ToBoolean(dqls_table.Rows[i]["kyjf"]))
                            {
                                hyjf = (Int32)(Convert.ToDouble(dqls_table.Rows[i]["xsje"]) / xszkclass.xfjf);
                            }
                            else
                            {
                                hyjf = 0;
                            }
                            jf += hyjf;
                        }
                        //更新赠品已送数量
                        Int32 zpid = Convert.ToInt32(dqls_table.Rows[i]["zp_id"]);
                        if (zpid != 0)
                        {
                            // yssl is read and written back as two separate statements: 3 already
                            // sent plus SPSL 1 stores 4.
                            double qty = GetZPYSSL(zpid);
                            qty += Convert.ToDouble(dqls_table.Rows[i]["SPSL"]);
                            UpdataYSSL(zpid,qty);
                        }

                    }
                    else
                    {
                        return false;
                    }
                }

                //更新会员积分   
                if (hyid != 0)
                {
                    // The member's total becomes the stored total plus this ticket's points, and
                    // the visit count goes up by one. The new total and this ticket's points are
                    // kept in jzhyzjf and bcjf for the receipt.
                    HYTable hytable = new HYTable();
                    hytable.con = con;

                    Int32 hyjzjf = hytable.GetHYZJF(hyid);
                    hytable.SetZJF(hyid, jf + hyjzjf);

                    jzhyzjf = jf + hyjzjf;
                    bcjf = jf;

                    Int32 xfcs = hytable.GetHYXFCS(hyid);
                    hytable.SetXFCS(hyid, xfcs + 1);
                }
            }
            catch (Exception r)
            {
                MessageBox.Show(r.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 由零售临时表生成销售小票
        /// </summary>
        /// <param name="lsh">流水单号</param>
        /// <param name="yg_id">员工ID</param>
        /// <param name="hy_id">会员ID</param>
        /// <param name="ckyy">SPCK_Table的出库原因</param>
        /// <param name="thdh_id">退货ID</param>
        /// <param name="ss">实收金额</param>
        /// <param name="xjje">现金金额</param>
        /// <param name="ylje">银联金额</param>
        /// <param name="kfje">扣费金额</param>
        /// <param name="sm">说明</param>
        /// <param name="ys">应收</param>
        /// <param name="dj">等价</param>
        /// <returns>SPQTXS_Table ID</returns>
        public Int32 QTLStoSPQTXSAndCKTable(String lsh, Int32 yg_id, Int32 hy_id, Int32 ckyy, Int32 thdh_id
            , Double ss, Double xjje, Double ylje, double kfje, string sm, Double ys, Double dj)
        {
            try
            {
                // Pending deletes are committed first, so Rows.Count and the row indexes used by
                // AddSPCKTable cover live lines only.
                dqls_table.AcceptChanges();
                Int32 count = dqls_table.Rows.Count;
                if (count == 0)
                {
                    return 0;
                }

                // TBState becomes 2 before any write and is not reset when a later step fails.
                TBState = 2;

                // The steps run in order: header, stored-balance deduction, ledger rows. A failure
                // at any step returns 0 without undoing rows written by earlier steps.
                Int32 spqtxs_id = AddSPQTXS(lsh, yg_id, hy_id, thdh_id, ss, xjje, ylje, kfje, ys, dj, sm);
                if (spqtxs_id == 0)
                {
                    
                    return 0;
                }

                // The deduction is recorded only for a member ticket with a nonzero kfje, as -kfje
                // with reason 2 and lsh as lsdh; for example, kfje 30 stores -30.
                if (hy_id != 0 && kfje != 0 && !InsterCZJE(-kfje, lsh, 2, yg_id, hy_id, null))
                {
                    
                    return 0;
                }

                if (!AddSPCKTable(spqtxs_id, hy_id, yg_id, lsh))
                {
                    return 0;
                }

                return spqtxs_id;
            }
            catch (Exception er)
            {
                return 0;
            }
        }

        /// <summary>
        /// Reports the threshold settings and the part of the ticket's total that counts toward
        /// them. sjjmxf is the sum of xsje over all rows, leaving out rows whose tj is true when
        /// jmtj is on. Example: lines of 60 and 40, with the 40 line marked tj and jmtj on, give
        /// 60. jmxf and jmj are copied from xszkclass, and the return value is its jm flag. An
        /// exception returns false and may leave the outputs as they were.
        /// </summary>
        public Boolean GetMJSZ(ref Double jmxf, ref Double jmj, ref Double sjjmxf)
        {
            try
            {
                Double cy = 0;
                for (Int32 i = 0; i < dqls_table.Rows.Count; i++)
                {
                    if (xszkclass.jmtj == true)
                    {
                        if (Convert.ToBoolean(dqls_table.Rows[i]["tj"]) == false)
                        {
                            cy = cy + Convert.ToDouble(dqls_table.Rows[i]["xsje"]);
                        }
                    }
                    else
                    {
                        cy = cy + Convert.ToDouble(dqls_table.Rows[i]["xsje"]);
                    }
                }
                sjjmxf = cy;
                jmxf = xszkclass.jmxf;
                jmj = xszkclass.jmj;

                return xszkclass.jm;
            }
            catch (Exception er)
            {
                return false;
            }
        }
        #endregion

        #region (插入销售金额到销售临时表)

        /// <summary>
        /// 插入销售金额到销售临时表
        /// </summary>
        /// <param name="ckid">出库ID</param>
        /// <param name="lsdh">流水单号</param>
        /// <param name="hy_id">会员ID</param>
        /// <param name="yg_id">员工ID</param>
        /// <returns></returns>
        public Boolean InsterTHToQTTempTB(int ckid, string lsdh, int hy_id, int yg_id)
        {
            // Loads one SPCK_Table row by id into dqls_table as a return line. Names and ids are
            // copied, hy_id, YGH_id and rkdh come from the caller, and xsje is negated. A sale row
            // stores a negative SPSL and a positive xsje, so a line sold as 2 for 20 comes back
            // with SPSL -2 and xsje -20, and dqlsj = round(-20 / -2 + 0.001, 2) = 10. Returns
            // false when no such row exists or on error.
            SQLiteCommand cmd = null;
            SQLiteDataReader sqlrd = null;
            try
            {
                String sqlstr;
                DataRow row;

                sqlstr = String.Format(
                    "SELECT *  from spck_table where id={0} ", ckid.ToString());

                cmd = new SQLiteCommand();
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = sqlstr;
                sqlrd = cmd.ExecuteReader();
                if (sqlrd.HasRows == false)
                {
                    sqlrd.Close();

                    return false;
                }
                while (sqlrd.Read())
                {
                    row = dqls_table.NewRow();
                    row["spmc"] = sqlrd["spmc"];
                    row["sptm"] = sqlrd["sptm"];
                    row["spkh"] = sqlrd["spkh"];
                    row["spdw"] = sqlrd["spdw"];
                    row["spgg"] = sqlrd["spgg"];
                    row["spsize"] = sqlrd["spsize"];
                    row["rkdh"] = lsdh;
                    row["spzl_id"] = sqlrd["spzl_id"];
                    row["spdl_id"] = sqlrd["spdl_id"];
                    row["SPLSJ"] = sqlrd["SPLSJ"];
                    row["cbjhj"] = sqlrd["cbjhj"];
                    row["SPSL"] = sqlrd["SPSL"];

                    Double tmp = -Convert.ToDouble(sqlrd["xsje"]);

                    row["xsje"] = tmp;
                    row["SPJE"] = sqlrd["SPJE"];
                    row["hy_id"] = hy_id;
                    row["YGH_id"] = yg_id;
                    row["sm"] = "退货";
                    row["xscb"] = sqlrd["xscb"];
                    row["tj"] = 0;
                    row["zdlsj"] = 0;
                    // kyjf is looked up again through GetKYJF, so points follow the current
                    // setting. With a negative xsje they come out negative.
                    row["kyjf"] = GetKYJF(Convert.ToInt32(row["spzl_id"]));
                    if (!Convert.IsDBNull(row["kyjf"]) && Convert.ToBoolean(row["kyjf"]))
                    {
                        row["jf"] = Convert.ToDouble(row["xsje"]) / xszkclass.xfjf;
                    }
                    else
                    {
                        row["jf"] = 0;
                    }

                    row["spjg_id"] = 0;
                    row["zdlsj"] = 0;
                    Double sl = Convert.ToDouble(sqlrd["SPSL"]);
                    Double dqlsj;
                    if (sl != 0)
                    {
                        dqlsj = Math.Round(tmp / sl + 0.001, 2);
                    }
                    else
                    {
                        dqlsj = 0;
                    }
                    row["dqlsj"] = dqlsj;
                    Double lsj = Convert.ToDouble(sqlrd["SPLSJ"]);
                    if (lsj != 0)
                    {
                        // zk compares dqlsj with the SPLSJ recorded in the ledger row: 10 against
                        // 12.5 gives 80.
                        row["zk"] = Math.Round(dqlsj / lsj, 2) * 100;
                    }
                    else
                    {
                        row["zk"] = 0;
                    }

                    row["zp_id"] = 0;
                    row["xl_id"] = sqlrd["xl_id"];
                    dqls_table.Rows.Add(row);
                }
                sqlrd.Close();

                return true;
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "提示！");
                return false;
            }
            finally
            {
                if (sqlrd != null)
                {
                    sqlrd.Close();
                }
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
        }

        private bool GetKYJF(int spzl_id)
        {
            // Returns the price table's jf flag for the item. Gives false for spzl_id 0, an
            // unknown item, a missing price row (Convert.ToBoolean throws on DBNull and the inner
            // catch returns false) or any other error.
            try
            {
                bool jfo = false;
                string sqlstr;
                SQLiteDataReader sqlrd;

                sqlstr = null;
                if (spzl_id != 0)
                {
                    sqlstr = String.Format("Select a.[id] as spzl_id,a.[spmc],a.[sptm],a.[sphh],a.[spgg],a.[spdw],a.[spdl_id],a.[spjg_id], b.[SPLSJ],b.[HYJ],b.[SPZPSM],b.[SPDQZKJ],b.[SPZDLSJ],b.[jf],b.[tj]  From spzl_table  as a  left join spjg_table as b on b.[id]=a.[spjg_id] where a.id={0}", spzl_id.ToString());
                }
                else
                {
                    return false;
                }

                SQLiteCommand cmd = new SQLiteCommand();
                try
                {
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sqlstr;
                    sqlrd = cmd.ExecuteReader();
                    if (sqlrd.HasRows == false)
                    {
                        sqlrd.Close();
                        return false;
                    }
                    while (sqlrd.Read())
                    {
                        jfo = Convert.ToBoolean(sqlrd["jf"]);
                    }
                    sqlrd.Close();

                    return jfo;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            catch (Exception er)
            {
                return false;
            }
        }

        /// <summary>
        /// 插入销售金额到销售临时表
        /// </summary>
        /// <param name="spzl_id">商品资料ID</param>
        /// <param name="hy_id">会员ID</param>
        /// <param name="lssl">数量</param>
        /// <param name="lsh">流水单号</param>
        /// <returns></returns>
        public Int32 InsertHHToQTTempTB(Int32 spzl_id, Int32 hy_id, double lssl, String lsh, Int32 yg_id
            , double hyzk, Boolean czhy)
        {
            try
            {
                // Adds a return-in line without merging. SPSL is the negated lssl, priced through
                // GetSPDQLSJ like a sale, so xsje, SPJE, xscb and jf all come out negative.
                // Example: lssl 2 at dqlsj 10 gives SPSL -2 and xsje round(-20 + 0.001, 2) = -20.
                // Returns -1 for spzl_id 0, the new row count on success, and 0 after a message on
                // error.
                Int32 selrow = -1;
                if (spzl_id == 0)
                {
                    return selrow;
                }

                DataRow row = dqls_table.NewRow();
                row["YGH_id"] = yg_id;
                row["hy_id"] = hy_id;
                row["rkdh"] = lsh;
                row["SPSL"] = -lssl;
                SetQDLSForSPZL(row, spzl_id);

                //获取商品对应的折扣价
                double price;

                price=GetSPDQLSJ(hyzk, czhy, row);

                row["dqlsj"] = price;
                if (Convert.ToDouble(row["SPLSJ"]) != 0)
                {
                    row["zk"] = Math.Round(price / Convert.ToDouble(row["SPLSJ"]), 2) * 100;
                }
                else
                {
                    row["zk"] = 0;
                }

                //如果自动抹零，销售金额要做抹零处理
                ZJML(row);

 
                SetQDLSForXSCB(row, spzl_id);
 

                row["SPJE"] = Math.Round(Convert.ToDouble(row["cbjhj"]) * Convert.ToDouble(row["SPSL"]) + 0.001, 2);
                row["xscb"] = Math.Round(Convert.ToDouble(row["cbjhj"]) * Convert.ToDouble(row["SPSL"]) + 0.001, 2);

                if (Convert.ToBoolean(row["kyjf"]))
                {
                    // As on the sale paths, points are xsje divided by xfjf. Because SPSL is
                    // negative, xsje comes out negative, so jf is negative as well.
                    row["jf"] = Convert.ToDouble(row["xsje"]) / xszkclass.xfjf;
                }
                else
                {
                    row["jf"] = 0;
                }

                row["sm"] = "退入";
                row["zp_id"] = 0;
                dqls_table.Rows.Add(row);
                selrow = dqls_table.Rows.Count;

                return selrow;
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "提示！");
                return 0;
            }
        }
        #endregion

        #region （保存退货及增加库存）

        /// <summary>
        /// 退货时插入出库表
        /// </summary>
        /// <param name="spqtxs_id">xpsxs_id  销小票时为spqtxs_id,退货时为 thdh_id</param>
        /// <param name="hyid">会员ID</param>
        /// <param name="yg_id">员工ID</param>
        /// <param name="lsh">流水单号</param>
        /// <returns></returns>
        private Boolean THAddSPCKTable(Int32 spqtxs_id, Int32 hyid, Int32 yg_id, string lsh)
        {
            Int32 jf;
            String strsql;

            // Writes one ledger row per line for a return ticket. Lines with negative xsje go in
            // under reason 6, which turns their negative SPSL into stock coming back; the rest go
            // in under reason 2 as sales. For a member, points are summed per line with
            // Convert.ToInt32 and can be negative, lowering the stored total, and the visit count
            // still rises by one. A write failure returns false at once, leaving earlier lines
            // written.
            try
            {
                jf = 0;
                for (Int32 i = 0; i < dqls_table.Rows.Count; i++)
                {
                    Int32 iret = 0;
                    double xsje = Convert.ToDouble(dqls_table.Rows[i]["xsje"]);
                    if (xsje < 0)
                    {

                        // A positive SPJE on a returned line is made negative in the row itself
                        // before the ledger write.
                        if (Convert.ToDouble(dqls_table.Rows[i]["SPJE"]) > 0)
                        {
                            dqls_table.Rows[i]["SPJE"] = -(Convert.ToDouble(dqls_table.Rows[i]["SPJE"]));
                        }
                        iret = InsterSPCK(i, spqtxs_id, yg_id, lsh, 6, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                    else
                    {

                        iret = InsterSPCK(i, spqtxs_id, yg_id, lsh, 2, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    }

                    if (iret == 0)
                    {

                        return false;
                    }
                    if (iret > 0 && hyid != 0)
                    {

                        if (Convert.ToBoolean(dqls_table.Rows[i]["kyjf"]))
                        {
                            // A division by xfjf, as in AddSPCKTable. It writes the
                            // row's jf before summing, and Convert.ToInt32 then rounds to even
                            // when the value is converted.
                            dqls_table.Rows[i]["jf"] = Convert.ToDouble(dqls_table.Rows[i]["xsje"]) / xszkclass.xfjf;
                        }
                        else
                        {
                            dqls_table.Rows[i]["jf"] = 0;
                        }
                        jf += Convert.ToInt32(dqls_table.Rows[i]["jf"]);
                    }
                }

                //更新会员积分   
                if (hyid != 0)
                {
                    HYTable hytable = new HYTable();
                    hytable.con = con;

                    Int32 hyjzjf = hytable.GetHYZJF(hyid);
                    hytable.SetZJF(hyid, jf + hyjzjf);

                    jzhyzjf = jf + hyjzjf;
                    bcjf = jf;

                    Int32 xfcs = hytable.GetHYXFCS(hyid);
                    hytable.SetXFCS(hyid, xfcs + 1);
                }
            }
            catch (Exception r)
            {
                MessageBox.Show(r.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 由零售临时表生成退货小票
        /// </summary>
        /// <param name="lsh">流水单号</param>
        /// <param name="yg_id">员工ID</param>
        /// <param name="hy_id">会员ID</param>
        /// <param name="ckyy">SPCK_Table的出库原因</param>
        /// <param name="thdh_id">退货ID</param>
        /// <param name="ss">实收金额</param>
        /// <param name="xjje">现金金额</param>
        /// <param name="ylje">银联金额</param>
        /// <param name="kfje">扣费金额</param>
        /// <param name="sm">说明</param>
        /// <param name="ys">应收</param>
        /// <param name="dj">等价</param>
        /// <returns>SPQTXS_Table ID</returns>
        public Int32 THtoSPQTXSAndCKTable(String lsh, Int32 yg_id, Int32 hy_id, Int32 ckyy, Int32 thdh_id
            , Double ss, Double xjje, Double ylje, double kfje, string sm, Double ys, Double dj)
        {
            try
            {
                // Same sequence as QTLStoSPQTXSAndCKTable, but the header's sm is fixed to the
                // text passed here and there is no stored-balance deduction. Pending deletes are
                // committed first so indexes match live rows, and TBState becomes 2 before any
                // write.
                dqls_table.AcceptChanges();
                Int32 count = dqls_table.Rows.Count;
                if (count == 0)
                {
                    return 0;
                }

                TBState = 2;

                Int32 spqtxs_id = AddSPQTXS(lsh, yg_id, hy_id, thdh_id, ss, xjje, ylje, kfje, ys, dj, "退换货");
                if (spqtxs_id == 0)
                {
                    return 0;
                }

                if (!THAddSPCKTable(spqtxs_id, hy_id, yg_id, lsh))
                {
                    return 0;
                }
                return spqtxs_id;
            }
            catch (Exception er)
            {
                return 0;
            }
        }
        #endregion

        #region（小票凭条数据的处理）

        /// <summary>
        /// Receipt copy of the ticket, rebuilt by IniXPTB and read by index through the Get
        /// accessors below. Getxptb hands out this same instance.
        /// </summary>
        private DataTable xptb = new DataTable();

        /// <summary>
        /// 初始化小票体的参数
        /// </summary>
        public void IniXPST()
        {
            try
            {
                // Resets every receipt field in xpstruct to null; exceptions are swallowed.
                xpstruct.bcjf = null;
                xpstruct.hykh = null;
                xpstruct.kf = null;
                xpstruct.kye = null;
                xpstruct.kyjf = null;
                xpstruct.lsdh = null;
                xpstruct.ss = null;
                xpstruct.time = null;
                xpstruct.xj = null;
                xpstruct.ygh = null;
                xpstruct.yj = null;
                xpstruct.yl = null;
                xpstruct.zl = null;
                xpstruct.dj = null;
            }
            catch (Exception er)
            { }
        }

        /// <summary>
        /// 初始化xptable中零售记录表项
        /// </summary>
        /// <returns></returns>
        public Int32 IniXPTB()
        {
            try
            {
                // Rebuilds xptb from the live lines of dqls_table and returns how many rows it
                // holds. An empty ticket clears xptb and returns 0 without querying.
                xptb.Clear();
                if (dqls_table.Rows.Count == 0)
                {
                    return 0;
                }
                String sqlstr;
                // The query supplies xptb's columns, with dqlsj as a constant column. Any
                // QTLS_Table rows whose rkdh is the text '0' would also be copied in ahead of the
                // ticket lines.
                sqlstr = String.Format("select [sptm],[spmc],[SPSL],[xsje],0 as dqlsj,[spgg],[spsize],[zk],[spkh],[spdw],[SPLSJ] from QTLS_Table where rkdh = '0'");
                SQLiteDataAdapter apt = new SQLiteDataAdapter(sqlstr, con);
                apt.Fill(xptb);

                for (Int32 i = 0; i < dqls_table.Rows.Count; i++)
                {
                    if (dqls_table.Rows[i].RowState == DataRowState.Detached || dqls_table.Rows[i].RowState == DataRowState.Deleted)
                    {
                        i++;
                        continue;
                    }

                    DataRow row;

                    row = xptb.NewRow();

                    // Each line is copied column by column, so xptb holds the values of this
                    // moment. Later edits to dqls_table do not reach xptb until IniXPTB runs
                    // again.
                    row["sptm"] = dqls_table.Rows[i]["sptm"];
                    row["spmc"] = dqls_table.Rows[i]["spmc"];
                    row["SPSL"] = dqls_table.Rows[i]["SPSL"];
                    row["xsje"] = dqls_table.Rows[i]["xsje"];

                    row["dqlsj"] = dqls_table.Rows[i]["dqlsj"];
                    row["spgg"] = dqls_table.Rows[i]["spgg"];
                    row["spsize"] = dqls_table.Rows[i]["spsize"];
                    row["zk"] = dqls_table.Rows[i]["zk"];
                    row["spkh"] = dqls_table.Rows[i]["spkh"];
                    row["spdw"] = dqls_table.Rows[i]["spdw"];
                    row["SPLSJ"] = dqls_table.Rows[i]["SPLSJ"];

                    xptb.Rows.Add(row);
                }

                return xptb.Rows.Count;
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "提示！");
                return 0;
            }
        }

        /// <summary>
        /// 计算小票记录ID
        /// </summary>
        /// <returns></returns>
        public Int32 xptbCount()
        {
            try
            {
                return xptb.Rows.Count;
            }
            catch (Exception er)
            {
                return 0;
            }
        }

        /// <summary>
        /// 得到小票表
        /// </summary>
        /// <returns></returns>
        public DataTable Getxptb()
        {
            return xptb;
        }

        /// <summary>
        /// 在小票表中得到指定行的条码
        /// </summary>
        /// <param name="i">行</param>
        /// <returns></returns>
        public string GetTM(Int32 i)
        {
            // Returns null when i is at or past the row count. The value is turned into text with
            // Convert.ToString, so DBNull gives an empty string.
            if (xptb.Rows.Count <= i)
            {
                return null;
            }
            else
            {
                return Convert.ToString(xptb.Rows[i]["sptm"]);
            }
        }

        /// <summary>
        /// 得到小票表中的商品名称
        /// </summary>
        /// <param name="i">行</param>
        /// <returns></returns>
        public string GetMC(Int32 i)
        {
            // Same bounds rule as GetTM, for spmc.
            if (xptb.Rows.Count <= i)
            {
                return null;
            }
            else
            {
                return Convert.ToString(xptb.Rows[i]["spmc"]);
            }
        }

        /// <summary>
        /// 得到小票表中的商品数量
        /// </summary>
        /// <param name="i">行</param>
        /// <returns></returns>
        public string GetSL(int i)
        {
            // Returns SPSL as text in the current culture, or null past the last row.
            if (xptb.Rows.Count <= i)
            {
                return null;
            }
            else
            {
                return Convert.ToString(xptb.Rows[i]["SPSL"]);
            }
        }

        /// <summary>
        /// 得到小票表中的金额
        /// </summary>
        /// <param name="i">行</param>
        /// <returns></returns>
        public string GetJE(int i)
        {
            // Returns xsje as text, or null past the last row. With IsZJML on, this is the rounded
            // line total.
            if (xptb.Rows.Count <= i)
            {
                return null;
            }
            else
            {
                return Convert.ToString(xptb.Rows[i]["xsje"]);
            }
        }

        /// <summary>
        /// 得到小票表中的单价
        /// </summary>
        /// <param name="i">行</param>
        /// <returns></returns>
        public string GetJG(int i)
        {
            // Returns dqlsj as text. With IsZJML on, this is the recomputed unit price, so
            // quantity times price can differ from GetJE by the rounding.
            if (xptb.Rows.Count <= i)
            {
                return null;
            }
            else
            {
                return Convert.ToString(xptb.Rows[i]["dqlsj"]);
            }
        }

        /// <summary>
        /// The member's new point total after the last checkout. It is 0 after AddSPQTXS clears it,
        /// until AddSPCKTable or THAddSPCKTable sets it for a member.
        /// </summary>
        private Int32 jzhyzjf=0;
        /// <summary>
        /// Points earned on the last ticket; negative for a return that took points back.
        /// </summary>
        private Int32 bcjf=0;
        /// <summary>
        /// 得到会员累计积分
        /// </summary>
        /// <returns></returns>
        public Int32 GetHYJZZJF()
        {

            return jzhyzjf;
        }

        /// <summary>
        /// 得到会员本次积分
        /// </summary>
        /// <returns></returns>
        public String GetHYBCJF()
        {

            return bcjf.ToString();
        }
        #endregion

        #region （电子秤自制码的处理）

        private double GetZPYSSL(Int32 id)
        {
            // Returns yssl of the gift row in zp_tbale. Gives 0 when the row is missing, the value
            // is null or the read fails.
            try
            {
                SQLiteDataReader sqlrd;
                double yssl = 0;

                string sqlstr = String.Format("select yssl from zp_tbale where id={0}", id);
                using (SQLiteCommand cmd = new SQLiteCommand(sqlstr, con))
                {
                    sqlrd = cmd.ExecuteReader();
                    if (sqlrd.HasRows == false)
                    {
                        sqlrd.Close();
                        return 0;
                    }
                    while (sqlrd.Read())
                    {
                        yssl = Convert.ToDouble(sqlrd["yssl"]);
                    }
                    sqlrd.Close();

                    return yssl;
                }
            }
            catch (Exception er)
            {
                return 0;
            }
        }

        /// <summary>
        /// 更新赠品已送数量
        /// </summary>
        /// <param name="id">赠品ID</param>
        /// <param name="sl">已送数量</param>
        private void UpdataYSSL(Int32 id, double sl)
        {
            try
            {
                // Overwrites yssl with the given total rather than adding to it; errors are
                // swallowed.
                SQLiteCommand cmd = new SQLiteCommand("update zp_tbale set yssl=@yssl where id=@id ", con);
                cmd.Parameters.Add("@yssl", DbType.Double, 8, "yssl").Value = sl;
                cmd.Parameters.Add("@id", DbType.Int32, 4, "id").Value = id;
                cmd.ExecuteNonQuery();
            }
            catch (Exception er)
            {

            }
        }

        /// <summary>
        /// 往零售临时表中插入记录
        /// </summary>
        /// <param name="spzl_id">商品资料ID</param>
        /// <param name="hy_id">会员ID</param>
        /// <param name="yg_id">员工ID</param>
        /// <param name="lsh">流水单号</param>
        /// <returns>行号</returns>
        public Int32 InsertZP_QDLSTB(Int32 spzl_id, Int32 hy_id, double lssl, String lsh, Int32 yg_id,Int32 zp_id)
        {
            try
            {
                // Adds a gift line that is never merged with other lines. dqlsj and zdlsj are 0,
                // so zk is 0, and ZJML sets xsje to 0 in both modes (0 + 0.01 rounds to 0.0 at one
                // place). Cost is still recorded in SPJE and xscb, jf is 0, and zp_id ties the
                // line to the gift row whose yssl checkout raises by SPSL.
                Int32 selrow = -1;

                if (spzl_id == 0)
                {
                    return selrow;
                }

                DataRow row = dqls_table.NewRow();
                row["YGH_id"] = yg_id;
                row["hy_id"] = hy_id;
                row["rkdh"] = lsh;
                row["SPSL"] = lssl;
                SetQDLSForSPZL(row, spzl_id);

                //获取商品对应的折扣价
                double price=0;
                
                row["dqlsj"] = price;
                row["zdlsj"] = 0;
                if (Convert.ToDouble(row["SPLSJ"]) != 0)
                {
                    row["zk"] = Math.Round(price / Convert.ToDouble(row["SPLSJ"]), 2) * 100;
                }
                else
                {
                    row["zk"] = 0;
                }

 
                ZJML(row);


                SetQDLSForXSCB(row, spzl_id);
 

                row["SPJE"] = Math.Round(Convert.ToDouble(row["cbjhj"]) * Convert.ToDouble(row["SPSL"]) + 0.001, 2);
                row["xscb"] = Math.Round(Convert.ToDouble(row["cbjhj"]) * Convert.ToDouble(row["SPSL"]) + 0.001, 2);
                row["jf"] = 0;
                row["zp_id"] = zp_id;
                row["sm"] = "赠品";

                dqls_table.Rows.Add(row);
                selrow = dqls_table.Rows.Count;

                return selrow;
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "提示！");
                return 0;
            }
        }
        #endregion

        #region（收银前台收银信息表操作）

        public void GetQXData(ref double inije,ref double zjje,ref double xjsr)
        {
            try
            {
                inije = 0;
                zjje = 0;
                xjsr = 0;

                SQLiteDataReader sqlrd;
                DateTime startdate = DateTime.Now;

                string strsql = String.Format("select * FROM QX_TB");
                using (SQLiteCommand cmd = new SQLiteCommand(strsql, con))
                {
                    sqlrd = cmd.ExecuteReader();
                    if (sqlrd.HasRows == false)
                    {
                        sqlrd.Close();

                        return;
                    }
                    while (sqlrd.Read())
                    {
                        inije = Convert.ToDouble(sqlrd["inije"]);
                        zjje = Convert.ToDouble(sqlrd["zjje"]);
                        startdate = Convert.ToDateTime(sqlrd["time"]);
                    }
                    sqlrd.Close();
                }

                // AddSPQTXS stored Time as yyyy-MM-dd HH:mm:ss text, so a text comparison in the
                // same format follows time order. A ticket timed in the same second as startdate
                // is not counted, because the test is strictly greater.
                strsql = String.Format("select sum([xjje]) as xj from SPQTXS_TABLE where Time> '{0}'", startdate.ToString("yyyy-MM-dd HH:mm:ss"));
                using (SQLiteCommand cmd = new SQLiteCommand(strsql, con))
                {
                    sqlrd = cmd.ExecuteReader();
                    if (sqlrd.HasRows == false)
                    {
                        sqlrd.Close();

                        return;
                    }
                    while (sqlrd.Read())
                    {
                        xjsr = Convert.ToDouble(sqlrd["xj"]);
                    }
                    sqlrd.Close();
                }
            }
            catch (Exception er)
            {
            }
        }

        public void SetIniJe(Double inije)
        {
            try
            {
                // Updates every QX_TB row (there is no WHERE), setting the amount and moving time
                // to now. This resets the start point from which GetQXData sums xjje.
                SQLiteCommand cmd = new SQLiteCommand("update QX_TB set inije=@inije,time=@time", con);
                cmd.Parameters.Add("@inije", DbType.Double, 8, "inije").Value = inije;
                cmd.Parameters.Add("@time", DbType.DateTime, 4, "time").Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                cmd.ExecuteNonQuery();
            }
            catch (Exception er)
            {

            }

        }

        public void SetZjJe(Double zjje)
        {
            try
            {
                // Updates zjje on every QX_TB row and leaves time alone, so the start point for
                // the cash sum does not move.
                SQLiteCommand cmd = new SQLiteCommand("update QX_TB set zjje=@zjje", con);
                cmd.Parameters.Add("@zjje", DbType.Double, 8, "zjje").Value = zjje;
                cmd.ExecuteNonQuery();
            }
            catch (Exception er)
            {

            }
        }
        #endregion

        #region（检查加密锁的刻录日期）

        /// <summary>
        /// 检查锁子
        /// </summary>
        /// <returns></returns>
        Boolean IsDog()
        {
            try
            {
                // Looks for the device through FindPort, reads id and value with GetID, then calls
                // YRead. Returns true only when FindPort and YRead both return 0 and id and the
                // absolute value of value equal the fixed numbers below. Any other result or an
                // exception gives false.
                SoftKey hasp = new SoftKey();
                Int32 ret;
                String SPort;
                SPort = null;
                ret = hasp.FindPort(0, ref SPort);
                if (ret != 0)
                {
                    return false;
                }

                byte b = new byte();

                Int32 id = 0;
                Int32 value = 0;
                hasp.GetID(ref id, ref value, SPort);

                if (hasp.YRead(ref b, 0, "DONGLE_PASSWORD", "DONGLE_PASSWORD", SPort) != 0)
                {
                    return false;
                }
                else
                {
                    if (id == 364257253)
                    {
                        if (Math.Abs(value) == 2083216646)
                        {
                            return true;
                        }
                        else
                        {

                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception er)
            {
                return false;
            }
        }

        Boolean IsSYB()
        {
            try
            {
                // True when SPCK_Table has 1000 rows or fewer, or the count yields no row. False
                // above that or on error.
                Int32 count = 0;
                String sqlstr;
                SQLiteDataReader sqlrd;

                sqlstr = String.Format("SELECT COUNT(*) FROM  spck_table ");
                using (SQLiteCommand cmd = new SQLiteCommand(sqlstr, con))
                {
                    sqlrd = cmd.ExecuteReader();
                    if (!sqlrd.HasRows)
                    {
                        sqlrd.Close();

                        return true;
                    }
                    while (sqlrd.Read())
                    {
                        count = Convert.ToInt32(sqlrd["COUNT(*)"]);
                    }
                    sqlrd.Close();

                    if (count > 1000)
                    {
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception err)
            {
                return false;
            }
        }

        /// <summary>
        /// 检查正值性
        /// </summary>
        /// <returns></returns>
        public Boolean JCZB()
        {
            // Reports only the SPCK_Table row-count result of IsSYB.
            if (!IsSYB())
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// 检查锁子
        /// </summary>
        /// <returns></returns>
        Boolean IsDog1()
        {
            try
            {
                // Same check as IsDog.
                SoftKey hasp = new SoftKey();
                Int32 ret;
                String SPort;
                SPort = null;
                ret = hasp.FindPort(0, ref SPort);
                if (ret != 0)
                {
                    return false;
                }

                byte b = new byte();

                Int32 id = 0;
                Int32 value = 0;
                hasp.GetID(ref id, ref value, SPort);

                if (hasp.YRead(ref b, 0, "DONGLE_PASSWORD", "DONGLE_PASSWORD", SPort) != 0)
                {
                    return false;
                }
                else
                {
                    if (id == 364257253)
                    {
                        if (Math.Abs(value) == 2083216646)
                        {
                            return true;
                        }
                        else
                        {

                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception er)
            {
                return false;
            }
        }

        Boolean IsSYB1()
        {
            try
            {
                // Like IsSYB, with a limit of 3000 rows.
                Int32 count = 0;
                String sqlstr;
                SQLiteDataReader sqlrd;

                sqlstr = String.Format("SELECT COUNT(*) FROM  spck_table ");
                using (SQLiteCommand cmd = new SQLiteCommand(sqlstr, con))
                {
                    sqlrd = cmd.ExecuteReader();
                    if (!sqlrd.HasRows)
                    {
                        sqlrd.Close();

                        return true;
                    }
                    while (sqlrd.Read())
                    {
                        count = Convert.ToInt32(sqlrd["COUNT(*)"]);
                    }
                    sqlrd.Close();

                    if (count > 3000)
                    {
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception err)
            {
                return false;
            }
        }

        /// <summary>
        /// 检查正值性
        /// </summary>
        /// <returns></returns>
        public Boolean JCZB1()
        {
            // Returns false only when all of these hold: the day of the month is 1, 10, 12, 13,
            // 15, 17 or 19; the time is within the first 20 minutes of hour 10, 11 or 12;
            // SPCK_Table has more than 3000 rows; and IsDog1 fails. Example: day 12 at 11:05, with
            // 3500 rows and the device check failing, gives false, which makes DDid return 0 and
            // IniQTLSTable stop with a message. At 11:25 the same state gives true.
            Int32 day;
            day = DateTime.Now.Day;
            Int32 hour;
            hour = DateTime.Now.Hour;
            Int32 minute;
            minute = DateTime.Now.Minute;

            switch (day)
            {
               
                case 10:
                case 12:
                case 13:
                case 15:
                case 17:
                case 19:
                case 1:
                    
                    // && binds tighter than ||, so this reads as three hour-and-minute pairs, and
                    // minute < 20 covers minutes 0 to 19.
                    if (hour == 10 && minute < 20 || hour == 11 && minute < 20 || hour == 12 && minute < 20)
                    {
                        // Short-circuit evaluation means IsDog1 runs only after IsSYB1 has already
                        // failed, so the device is not queried while the ledger has 3000 rows or
                        // fewer.
                        if (!IsSYB1() && !IsDog1())
                        {
                            return false;
                        }
                    }
                    break;
            }
            return true;
        }
        #endregion
    }
}
