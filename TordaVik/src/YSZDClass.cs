/*
 * Reads and writes sales and payment records in a SQLite database over the connection in con:
 * payment lines in tgmx_Table, receipt headers in SKD_Table, sale documents in tg_table and
 * stock-out lines in SPCK_Table. Query methods fill one of three DataTables held by the instance
 * and return that same object, so a later call that clears and refills it changes what earlier
 * callers hold. skqkmx_table also works as a scratch list: GetskdskMX loads it, InsterTemp and
 * RemoveTempRow edit it in memory, and SaveTemp writes its added rows back. SPCK first loads a
 * product's fields into the instance through GetSPZL, keyed by spzl_id, which the caller must set
 * beforehand. Exceptions inside the methods' try blocks are swallowed and reported as 0, false or
 * null, and four read methods also signal ent.
 */
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Data;
using System;
using System.Windows;
using System.Threading;
namespace TordaVik
{
    public class  YSZDClass
    {

        /// <summary>
        /// GetskqkMX, GetskkMXTB, GetskdskMX and Gettgd call Set on this when their query throws,
        /// so a thread waiting on it is released even on failure; while it is null, nothing is
        /// signalled.
        /// </summary>
        public  ManualResetEvent ent = null;
        /// <summary>
        /// Set by the caller. The command-based methods need it open, while the adapter-based reads
        /// can also run on a closed connection because Fill opens and closes it itself.
        /// </summary>
        public SQLiteConnection con;
        //*******************SPZL表************
        public int spzl_id;
        /// <summary>
        /// GetSPZL sets these text fields from the product row, or sets them to null where the
        /// column is NULL, and SPCK copies them into the stock-out row.
        /// </summary>
        public string spmc;
        public string sptm;
        public string sphh;
        public string spdw;
        public string spgg;
        public string spkh;
        public string spsize;
        public int spdl_id;
        public double splsj;
        public double spdqzkj;
        public  double sppjjj;//平均单价
        public double spkc;//库存
        public int xl_id;
        //结算table 
        DataTable skqkmx_table = new DataTable();
        /// <summary>
        /// Filled by Gettgd and handed out again by GetPRTB.
        /// </summary>
        DataTable tg_table = new DataTable();
        /// <summary>
        /// Filled only by GetRKTB.
        /// </summary>
        DataTable rkmx_table = new DataTable();
        /// <summary>
        /// Loads all payment lines of one sale document into the shared table. Employee name and
        /// receipt number are added through correlated subqueries on LSH_TABLE and SKD_Table, and a
        /// line with no match there gets NULL. Returns the shared table itself, or null after
        /// signalling ent on error.
        /// </summary>
        public DataTable GetskqkMX(int tg_id)
        {
          
            // Clearing first stops Fill from appending to rows left by an earlier query on the
            // same table.
            skqkmx_table.Clear();
            try
            {
                string Sql = null;

                // There is no ORDER BY, so rows come back in whatever order SQLite produces them.
                Sql = string.Format("select id,tg_id,yfk,yg_id,mck,sm,fktime,skd_id ,(select ygmc from LSH_TABLE where LSH_TABLE.[ind]=tgmx_Table.yg_id) as [ygmc] ,(select SKDH from SKD_Table where SKD_Table.[id]=tgmx_Table.skd_id) as [skdh]  from tgmx_Table where tg_id={0}  ", tg_id.ToString());
             
                      SQLiteDataAdapter da = new SQLiteDataAdapter(Sql,this.con);

                
                    // Fill accepts changes on the rows it loads by default, so they are Unchanged
                    // and SaveTemp does not write them again.
                    da.Fill(this.skqkmx_table);

                   
                
              
                return this.skqkmx_table;
            }
            catch (Exception e)
            {
                if (ent != null)
                {
                    ent.Set();
                }
                return null;
            }
        }
        /// <summary>
        /// Inserts one payment line for tg_id and returns its new id. 0 means nothing was inserted
        /// or an exception occurred.
        /// </summary>
        public int Instertgmx(int tg_id, double yfk, int yg_id, double mck, string sm,string fktime, int skd_id)
        {
           
            try
            {

                using (SQLiteCommand cmd = new SQLiteCommand("INSERT INTO tgmx_Table (tg_id,yfk,yg_id,mck,sm,fktime,skd_id) VALUES (@tg_id,@yfk,@yg_id,@mck,@sm,@fktime,@skd_id)", this.con))
                {
                    cmd.Parameters.Add("@tg_id", DbType.Int32, 4, "tg_id").Value = tg_id;
                  
                    // fktime is stored as the current local time, as text in yyyy-MM-dd HH:mm:ss
                    // form.
                    cmd.Parameters.Add("@fktime", DbType.DateTime, 4, "fktime").Value = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    cmd.Parameters.Add("@yg_id", DbType.Int32, 4, "yg_id").Value = yg_id;
                    cmd.Parameters.Add("@yfk", DbType.Double, 8, "yfk").Value = yfk;
                    cmd.Parameters.Add("@mck", DbType.Double, 8, "mck").Value = mck;
                    cmd.Parameters.Add("@sm", DbType.String, 200, "sm").Value = sm;
                    cmd.Parameters.Add("@skd_id", DbType.Int32, 4, "skd_id").Value = skd_id;
                   
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        return 0;
                    }
                   
                }
                // The new id is taken as the largest id in the table. That is the row just
                // inserted as long as no other insert into tgmx_Table lands between the two
                // statements. max() on a non-empty table yields one row, so the loop assigns once.
                int skdid0 = 0;
                string SQLstatement0 = string.Format("select max(id) as [id] FROM tgmx_Table");
                using (SQLiteCommand cmd0 = new SQLiteCommand(SQLstatement0, this.con))
                {
                    SQLiteDataReader reader0 = cmd0.ExecuteReader();
                    if (reader0.HasRows == false)
                    {
                        reader0.Close();
                        return 0;
                    }
                    while (reader0.Read())
                    {
                        skdid0 = Convert.ToInt32(reader0["id"]);

                    }
                    reader0.Close();
                }
                return skdid0;
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        /// <summary>
        /// Runs the same query as GetskqkMX but fills the caller's table. Fill appends, so the
        /// returned count includes rows the table already held: a table with 3 rows that gains 2
        /// returns 5. On error it signals ent and returns 0, so 0 does not tell an empty result
        /// from a failure.
        /// </summary>
        public int GetskkMXTB(int tg_id, ref DataTable skqkm)
        {
            
            try
            {
                   
                   
                    string Sql = null;
                    Sql = string.Format("select id,tg_id,yfk,yg_id,mck,sm,fktime,skd_id ,(select ygmc from LSH_TABLE where LSH_TABLE.[ind]=tgmx_Table.yg_id) as [ygmc] ,(select SKDH from SKD_Table where SKD_Table.[id]=tgmx_Table.skd_id) as [skdh]  from tgmx_Table where tg_id={0}  ", tg_id.ToString());
                   

                    SQLiteDataAdapter da = new SQLiteDataAdapter(Sql,this.con);
                   
                       
                        da.Fill(skqkm);
                        return skqkm.Rows.Count;
                   
                   
            }
            catch (Exception e)
            {

                if (ent != null)
                {
                    ent.Set();
                }
                return 0;
            }
        }
        /// <summary>
        /// Loads every payment line of receipt skd_id with its document number lsdh, the document's
        /// sale total tgzje, the sum of all payments on that document yfkje, and the balance qk =
        /// tgzje - yfkje. yfkje counts payments on every receipt, not only this one. Example: sale
        /// lines totalling 500 and payments of 100 here and 150 on another receipt show yfkje 250
        /// and qk 250.
        /// </summary>
        public DataTable GetskdskMX(int skd_id)
        {
          skqkmx_table.Clear();
            try
            {
                string Sql = null;
             
                // The left join keeps a payment line whose tg_table row is missing; lsdh, tgzje
                // and qk are then NULL. tgzje sums xsje over spck_table rows whose spqtls_id
                // equals the document's spqt_id, the link SPCK writes. With no matching sale line,
                // tgzje and qk are NULL.
                Sql = string.Format("select a.id,a.tg_id,a.yfk,a.yg_id,a.mck,a.sm,a.fktime,a.skd_id ,b.[lsdh] ,(select ygmc from LSH_TABLE where LSH_TABLE.[ind]=a.yg_id) as [ygmc] ,(select SKDH from SKD_Table where SKD_Table.[id]=a.skd_id) as [skdh] ,(select sum(spck_table.[xsje]) from spck_table where spck_table.[spqtls_id]=b.[spqt_id]) as [tgzje] ,(select sum(c.[yfk]) from tgmx_table as c where c.[tg_id]=a.[tg_id]  ) as [yfkje] ,((select sum(spck_table.[xsje]) from spck_table where spck_table.[spqtls_id]=b.[spqt_id]) -(select sum(c.[yfk]) from tgmx_table as c where c.[tg_id]=a.[tg_id]  )) as [qk] from tgmx_Table as a left join tg_table as b on b.[id]=a.[tg_id] where a.[skd_id]={0}    ", skd_id.ToString());
                SQLiteDataAdapter da = new SQLiteDataAdapter(Sql,this.con);
                // This query is what creates the lsdh, tgzje, yfkje and qk columns that InsterTemp
                // assigns. Until it has filled the table once, those assignments throw, and
                // InsterTemp's empty catch drops the row.
                da.Fill(this.skqkmx_table);
                return skqkmx_table;
            }
            catch (Exception e)
            {
                if (ent != null)
                {
                    ent.Set();
                }
                return null;
            }
        }
        /// <summary>
        /// Adds an unsaved row to the shared table. The row keeps RowState Added, which is how
        /// SaveTemp picks it out. id, yg_id, ygmc and skdh are left unset, and SaveTemp supplies
        /// yg_id when it writes. Any exception, such as a missing column, is swallowed, so the
        /// caller gets no sign that the row was not added.
        /// </summary>
        public void InsterTemp(int tg_id, int yg_id, double yfk, double mck, string sm, int skd_id, double tgzje, double yfkje, double qk, string lsdh)
        {
            
            try
            {
                DataRow newrow = this.skqkmx_table.NewRow();
                newrow["tg_id"] = tg_id;
                // fktime stays empty in memory; SaveTemp stamps one shared time when it writes the
                // row.
                newrow["fktime"] = DBNull.Value;
                newrow["yfk"] = yfk;
                newrow["mck"] = mck;
                newrow["skd_id"] = skd_id;
                newrow["tgzje"] = tgzje;
                newrow["yfkje"] = yfkje;
                newrow["qk"] = qk;
                // A null note is stored as DBNull, the DataRow marker for a missing value, which
                // SaveTemp then binds as a database NULL.
                if (sm == null)
                {
                    newrow["sm"] = DBNull.Value;
                }
                else
                {
                    newrow["sm"] = sm;
                }
                newrow["lsdh"] = lsdh;
                this.skqkmx_table.Rows.Add(newrow);
                
            }
            catch (Exception e)
            {
               
            }
        }
        /// <summary>
        /// Removes the row at position sel from the in-memory table only. RemoveAt detaches the row
        /// rather than marking it Deleted, so a row that came from the database stays in the
        /// database. An out-of-range index throws inside the try and is ignored.
        /// </summary>
        public void RemoveTempRow(int sel)
        {
            try
            {
              
                this.skqkmx_table.Rows.RemoveAt(sel);
            }
            catch (Exception e)
            {

            }
        }
        /// <summary>
        /// Writes every row InsterTemp added to the shared table as a payment line under the given
        /// receipt and employee. mck is always stored as 0. Returns false at the first failed
        /// insert. Rows written before that are not rolled back, because no transaction wraps the
        /// loop.
        /// </summary>
        public bool SaveTemp( int skd_id, int yg_id)
        {
            try
            {

                using (SQLiteCommand cmd = new SQLiteCommand("INSERT INTO tgmx_Table (tg_id,yfk,yg_id,mck,sm,fktime,skd_id) VALUES (@tg_id,@yfk,@yg_id,@mck,@sm,@fktime,@skd_id)", this.con))
                {
                    // One timestamp is taken before the loop, so every row saved in this call gets
                    // the same fktime.
                    string fktime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    for (int i = 0; i < this.skqkmx_table.Rows.Count; i++)
                    {
                        // Only rows added by InsterTemp are written; rows read from the database
                        // by GetskdskMX are stored already.
                        if (this.skqkmx_table.Rows[i].RowState == DataRowState.Added)
                        {
                          
                            // Parameters are added again on each pass, so the command collects
                            // repeated names; the last one added under each name is bound.
                            cmd.Parameters.Add("@tg_id", DbType.Int32, 4, "tg_id").Value = this.skqkmx_table.Rows[i]["tg_id"];
                            cmd.Parameters.Add("@fktime", DbType.DateTime, 4, "fktime").Value = fktime;
                            cmd.Parameters.Add("@yg_id", DbType.Int32, 4, "yg_id").Value = yg_id;
                            cmd.Parameters.Add("@yfk", DbType.Double, 8, "yfk").Value = this.skqkmx_table.Rows[i]["yfk"];
                            cmd.Parameters.Add("@mck", DbType.Double, 8, "mck").Value = 0;
                            // A DBNull note from InsterTemp reaches the column as NULL.
                            cmd.Parameters.Add("@sm", DbType.String, 200, "sm").Value = this.skqkmx_table.Rows[i]["sm"];
                            cmd.Parameters.Add("@skd_id", DbType.Int32, 4, "skd_id").Value = skd_id;
                            if (cmd.ExecuteNonQuery() == 0)
                            {
                                return false;
                            }
                        }
                    }
                 
                    return true;
                }
                
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// 添加单号
        /// </summary>
        /// <param name="SKDH"></param>
        /// <param name="yg_id">员工单号</param>
        /// <param name="KHMC"></param>
        /// <param name="SM"></param>
        /// <returns></returns>
        public int InstSKD(string SKDH, int yg_id, string KHMC, string SM)
        {

            try
            {

                // Inserts a receipt header stamped with the current local time and returns its id,
                // read back as the largest id in SKD_Table. 0 means the insert wrote nothing or
                // threw. The id matches the skd_id column that Instertgmx and SaveTemp write into
                // tgmx_Table and that GetskdskMX filters on.
                const string InsertQuery = @"INSERT INTO SKD_Table (SKDH,KHMC,SKTime,yg_id,SM)  VALUES (@SKDH,@KHMC,@SKTime,@yg_id,@SM)";
               
                using (SQLiteCommand cmd = new SQLiteCommand(InsertQuery, this.con))
                {
                    
                    cmd.Parameters.Add("@SKDH", DbType.String, 50, "SKDH").Value = SKDH;
                    string fktime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    cmd.Parameters.Add("@SKTime", DbType.DateTime, 4, "SKTime").Value = fktime;
                    cmd.Parameters.Add("@yg_id", DbType.Int32, 4, "yg_id").Value = yg_id;
                    cmd.Parameters.Add("@KHMC", DbType.String, 50, "KHMC").Value = KHMC;
                    cmd.Parameters.Add("@SM", DbType.String, 50, "SM").Value = SM;
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        return 0;
                    }
                    int skdid0 = 0;
                    string SQLstatement0 = string.Format("select max(id) as [id] FROM SKD_Table");
                    using (SQLiteCommand cmd0 = new SQLiteCommand(SQLstatement0, this.con))
                    {
                        SQLiteDataReader reader0 = cmd0.ExecuteReader();
                        if (reader0.HasRows == false)
                        {
                            reader0.Close();
                            return 0;
                        }
                        while (reader0.Read())
                        {
                            skdid0 = Convert.ToInt32(reader0["id"]);

                        }
                        reader0.Close();
                    }
                    return skdid0;
                }
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        /// <summary>
        /// Returns the shared table object, not a copy. The caller therefore sees later clears and
        /// fills, and edits made through it reach SaveTemp.
        /// </summary>
        public DataTable GetTemp()
        {
            try
            {
                return this.skqkmx_table;
            }
            catch (Exception e)
            {
                return null;
            }

        }
        /// <summary>
        /// 按日期和客户名称获取单据及欠款信息
        /// </summary>
        /// <param name="starttime"></param>
        /// <param name="endtime"></param>
        /// <returns></returns>
        public DataTable Gettgd(string starttime, string endtime, string khmc,int ff)
        {
            // Null or blank bounds return null before tg_table is cleared, so the table keeps its
            // previous rows.
            if (starttime == null || endtime == null || starttime.Trim().Length == 0 || endtime.Trim().Length == 0)
            {
                return null;
            }
            tg_table.Clear();
            try
            {
                string Sql = null;
                // ff 0 keeps only documents whose qk is not 0, meaning a balance is outstanding;
                // any other ff returns every document in the range. In each query qk is the
                // document's xsje total minus its payments, with ifnull counting a document
                // without payments as paid 0. Example: sale lines of 300 and no payments give yfk
                // NULL and qk 300.
                if (ff == 0)
                {
                    if (string.IsNullOrEmpty(khmc))
                    {
                        // Only this query rounds both sums to two places before subtracting. The
                        // others subtract unrounded values, so a total of 100.004 with 50.001 paid
                        // gives 50.00 here but 50.003 in the other queries.
                        Sql = "select [id],[spqt_id],[lsdh],[yg_id],[khmc],[kh_id],[ss],[ms],[cldate],[sm] ,(select sum(spck_table.[xsje]) from spck_table where  spck_table.[spqtls_id]=tg_table.[spqt_id] ) as [zje] ,(select sum(tgmx_table.[yfk]) from tgmx_table where tgmx_table.[tg_id]=tg_table.[id]) as [yfk] ,(round((select sum(spck_table.[xsje]) from spck_table where  spck_table.[spqtls_id]=tg_table.[spqt_id] ),2) -ifnull(round((select sum(tgmx_table.[yfk]) from tgmx_table where tgmx_table.[tg_id]=tg_table.[id]),2),0)) as [qk] ,(select lsh_table.[ygmc] from lsh_table where lsh_table.ind=tg_table.yg_id) as [zbr] from tg_table where  cldate between @starttime and @endtime and qk<>0 order by cldate  ";
                    }
                    else
                    {
                        // @khmc is matched as a substring through '%' || @khmc || '%'. SQLite's
                        // LIKE ignores ASCII case by default, and % or _ inside the name act as
                        // wildcards.
                        Sql = "select [id],[spqt_id],[lsdh],[yg_id],[khmc],[kh_id],[ss],[ms],[cldate],[sm] ,(select sum(spck_table.[xsje]) from spck_table where  spck_table.[spqtls_id]=tg_table.[spqt_id] ) as [zje] ,(select sum(tgmx_table.[yfk]) from tgmx_table where tgmx_table.[tg_id]=tg_table.[id]) as [yfk] ,((select sum(spck_table.[xsje]) from spck_table where  spck_table.[spqtls_id]=tg_table.[spqt_id] ) -ifnull((select sum(tgmx_table.[yfk]) from tgmx_table where tgmx_table.[tg_id]=tg_table.[id]),0)) as [qk] ,(select lsh_table.[ygmc] from lsh_table where lsh_table.ind=tg_table.yg_id) as [zbr] from tg_table where  tg_table.cldate between @starttime and @endtime and qk<>0 and tg_table.khmc like '%' || @khmc || '%' order by cldate    ";
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(khmc))
                    {
                        Sql = "select [id],[spqt_id],[lsdh],[yg_id],[khmc],[kh_id],[ss],[ms],[cldate],[sm] ,(select sum(spck_table.[xsje]) from spck_table where  spck_table.[spqtls_id]=tg_table.[spqt_id] ) as [zje] ,(select sum(tgmx_table.[yfk]) from tgmx_table where tgmx_table.[tg_id]=tg_table.[id]) as [yfk] ,((select sum(spck_table.[xsje]) from spck_table where  spck_table.[spqtls_id]=tg_table.[spqt_id] ) -ifnull((select sum(tgmx_table.[yfk]) from tgmx_table where tgmx_table.[tg_id]=tg_table.[id]),0)) as [qk] ,(select lsh_table.[ygmc] from lsh_table where lsh_table.ind=tg_table.yg_id) as [zbr] from tg_table where  cldate between @starttime and @endtime  order by cldate  ";
                    }
                    else
                    {
                        Sql = "select [id],[spqt_id],[lsdh],[yg_id],[khmc],[kh_id],[ss],[ms],[cldate],[sm] ,(select sum(spck_table.[xsje]) from spck_table where  spck_table.[spqtls_id]=tg_table.[spqt_id] ) as [zje] ,(select sum(tgmx_table.[yfk]) from tgmx_table where tgmx_table.[tg_id]=tg_table.[id]) as [yfk] ,((select sum(spck_table.[xsje]) from spck_table where  spck_table.[spqtls_id]=tg_table.[spqt_id] ) -ifnull((select sum(tgmx_table.[yfk]) from tgmx_table where tgmx_table.[tg_id]=tg_table.[id]),0)) as [qk] ,(select lsh_table.[ygmc] from lsh_table where lsh_table.ind=tg_table.yg_id) as [zbr] from tg_table where  tg_table.cldate between @starttime and @endtime  and tg_table.khmc like '%' || @khmc || '%' order by cldate    ";
                    }
  
                }

           
                SQLiteDataAdapter da = new SQLiteDataAdapter(Sql,this.con);
                // Both bounds are bound as text: the start gets 00:00 and the end 23:59 appended.
                // BETWEEN then compares cldate as text against the start of the first day and the
                // 23:59 mark of the last. This only selects the intended range when cldate is
                // stored as text that begins with the date in the same layout the caller passes.
                da.SelectCommand.Parameters.Add("@starttime", DbType.String, 50, "starttime").Value = starttime + " 00:00 ";
                da.SelectCommand.Parameters.Add("@endtime", DbType.String, 50, "endtime").Value = endtime + " 23:59";
                // @khmc is added only when a name was given, which matches the branches whose text
                // refers to it.
                if (!string.IsNullOrEmpty(khmc))
                {
                    da.SelectCommand.Parameters.Add("@khmc", DbType.String, 50, "khmc").Value = khmc;
                }

                // If Fill throws, the catch signals ent and returns null.
                da.Fill(this.tg_table);

                return this.tg_table;
            }
            catch (Exception e)
            {
                if (ent != null)
                {
                    ent.Set();
                }
                return null;
            }
        }
        public int Gettgid(string lsdh)
        {
        
            try
            {
                // Looks up a document id by its number lsdh. A null number is searched as an empty
                // string, no match returns 0, and when several rows share the number the last one
                // read wins. Errors also return 0.
                int spqthtid = 0;
                string SQLstatement = "select id from tg_table where lsdh=@lsdh";
                using (SQLiteCommand cmd = new SQLiteCommand(SQLstatement, this.con))
                {
                    cmd.Parameters.Add("@lsdh", DbType.String, 50, "lsdh").Value = lsdh ?? string.Empty;
                    SQLiteDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows == false)
                    {
                        reader.Close();
                        return 0;
                    }
                    while (reader.Read())
                    {
                        spqthtid = Convert.ToInt32(reader["id"]);

                    }
                    reader.Close();
                    return spqthtid;
                }

            }
            catch (Exception e)
            {
                return 0;
            }
        }

        public int DeltgD(int id)
        {
            try
            {
                string DelF = string.Format("PRAGMA foreign_keys=1;delete from SPQTXS_Table where id={0};", id.ToString());
                SQLiteCommand mycmd = new SQLiteCommand(DelF, this.con);
                int myShu = mycmd.ExecuteNonQuery();
                return myShu;
            }
            catch (Exception e)
            {
                return 0;
            }
        }

        /// <summary>
        /// 获取单据表格
        /// </summary>
        /// <returns></returns>
        public DataTable GetPRTB()
        {
            try
            {
                // Returns the table Gettgd last filled, as the same object. Before the first call
                // it is empty.
                return this.tg_table;
            }
            catch (Exception e)
            {
                return null;
            }

        }
        public int UpdataTGD(int id, string sm)
        {
            try
            {
                // Replaces the note of the tg_table row with this id and returns the number of
                // rows changed. It returns 0 when no row has that id or an error occurs.
                using (SQLiteCommand cmd = new SQLiteCommand("update tg_table set sm=@sm  where id=@id ", this.con))
                {
                    cmd.Parameters.Add("@sm", DbType.String, 50, "sm").Value = sm;
                    cmd.Parameters.Add("@id", DbType.Int32, 4, "id").Value = id;
                    int myShu = cmd.ExecuteNonQuery();
                    return myShu;
                }
            }
            catch (Exception e)
            {
                return 0;
            }
        }
        /// <summary>
        /// 获取出库明细表格
        /// </summary>
        /// <returns></returns>
        public DataTable GetRKTB(int rkdh_id)
        {
            rkmx_table.Clear();
            try
            {
                string Sql = null;
                // Lists the sale lines whose spqtls_id equals rkdh_id, with the quantity sign
                // flipped and a unit price ckxsjg = -(round(xsje / SPSL, 2)), or 0 when SPSL is 0.
                // Example: SPSL -3 and xsje 90 show SPSL 3 and ckxsjg = -(-30) = 30. On error it
                // returns null and does not signal ent.
                Sql = string.Format("SELECT b.id,b.spmc,b.sphh,b.CKDateTime,b.spzl_id,-b.SPSL as [SPSL],b.xsje as [SPJE],b.sm,b.rkd_id,b.cbjhj ,b.spgg,b.sptm,b.spsize,b.spkh ,-(case b.[SPSL] when 0 then 0 else round(b.[xsje]/b.[SPSL],2) end) as ckxsjg  from spck_table as b where b.spqtls_id='{0}'  ", rkdh_id.ToString());

                SQLiteDataAdapter da = new SQLiteDataAdapter(Sql,this.con);
                da.Fill(this.rkmx_table);
                return this.rkmx_table;
            }
            catch (Exception e)
            {

                return null;
            }
        }
        #region SPZL
        /// <summary>
        /// 根据货物ID读取货物资料和价格
        /// </summary>
        private bool GetSPZL()
        {
            // Returns false without querying when spzl_id is 0, so the caller must set spzl_id
            // first.
            if (this.spzl_id == 0)
            {
                return false;

            }
            try
            {
                string Sql = null;
                // The left join keeps a product that has no price row. Its price columns come back
                // NULL, which gives splsj 0 and, since tj is NULL too, spdqzkj 0.
                Sql = string.Format("SELECT a.id as id, a.spmc as [spmc], a.sptm as [sptm],a.sphh as [sphh],a.[abcl],a.[spkh] as [spkh],a.spsize as [spsize], a.spdl_id as [spdl_id], a.spdw as [spdw], a.spgg as [spgg] ,a.spjg_id,a.[xl_id], b.SPLSJ as [splsj], b.SPZDLSJ, b.SPDQZKJ,  b.[HYJ] as [SPHYJ],b.[jf],b.[SPZPSM], b.[SPJGRQ] as [SPJGRQ],b.[tj] FROM SPZL_Table  as a left JOIN SPJG_Table as b ON a.[spjg_id]=b.id where a.[id]={0}", spzl_id.ToString());

                SQLiteCommand mycmd = new SQLiteCommand();
                mycmd.Connection = this.con;
                mycmd.CommandType = CommandType.Text;
                mycmd.CommandText = Sql;
                SQLiteDataReader mydataread = mycmd.ExecuteReader();
                if (mydataread.HasRows == false)
                {
                    mydataread.Close();
                   
                    return false;
                }
                // Only the first row is read; the lookup is by id.
                if (mydataread.Read())
                {
                    // Each nullable column becomes null for text fields or 0 for numeric ones, so
                    // SPCK never binds a stale value from an earlier product to these fields.
                    if (mydataread["spmc"] != System.Convert.DBNull)
                    {
                        this.spmc = Convert.ToString(mydataread["spmc"]);
                    }
                    else
                    {
                        this.spmc = null;
                    }
                    if (mydataread["sptm"] != System.Convert.DBNull)
                    {
                        this.sptm = Convert.ToString(mydataread["sptm"]);
                    }
                    else
                    {
                        this.sptm = null;
                    }
                    if (mydataread["sphh"] != System.Convert.DBNull)
                    {
                        this.sphh = Convert.ToString(mydataread["sphh"]);
                    }
                    else
                    {
                        this.sphh = null;
                    }
                    if (mydataread["spdw"] != System.Convert.DBNull)
                    {
                        this.spdw = Convert.ToString(mydataread["spdw"]);
                    }
                    else
                    {
                        this.spdw = null;
                    }
                    if (mydataread["spgg"] != System.Convert.DBNull)
                    {
                        this.spgg = Convert.ToString(mydataread["spgg"]);
                    }
                    else
                    {
                        this.spgg = null;
                    }
                    if (mydataread["spdl_id"] != System.Convert.DBNull)
                    {
                        this.spdl_id = Convert.ToInt32( mydataread["spdl_id"]);
                    }
                    else
                    {
                        this.spdl_id = 0;
                    }
                    if (mydataread["splsj"] != System.Convert.DBNull)
                    {
                        this.splsj = Convert.ToDouble(mydataread["splsj"]);
                    }
                    else
                    {
                        this.splsj = 0;
                    }
                    // The current price starts as the retail price. When tj is true, the current
                    // price is taken from SPDQZKJ instead, or set to 0 when SPDQZKJ is NULL. A
                    // NULL tj, as for a product with no price row, counts as false.
                    this.spdqzkj = this.splsj;
                    if (mydataread["tj"] != System.Convert.DBNull && (Convert.ToBoolean( mydataread["tj"])))
                    {
                        if (mydataread["SPDQZKJ"] != System.Convert.DBNull)
                        {
                            this.spdqzkj =Convert.ToDouble( mydataread["SPDQZKJ"]);
                        }
                        else
                        {
                            this.spdqzkj = 0;
                        }
                    }
                    // id and xl_id are converted without a NULL check. A NULL xl_id therefore
                    // throws, and the catch returns false.
                    this.spzl_id = Convert.ToInt32(mydataread["id"]);
                    this.xl_id = Convert.ToInt32(mydataread["xl_id"]);
                    if (mydataread["spkh"] != System.Convert.DBNull)
                    {
                        this.spkh = Convert.ToString(mydataread["spkh"]);
                    }
                    else
                    {
                        this.spkh = null;
                    }
                    if (mydataread["spsize"] != System.Convert.DBNull)
                    {
                        this.spsize = Convert.ToString(mydataread["spsize"]);
                    }
                    else
                    {
                        this.spsize = null;
                    }

                }
                mydataread.Close();
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }
        #endregion
        #region SPCK
        /// <summary>
        /// 销售出库
        /// </summary>
        /// <returns></returns>
        public int SPCK(int ckyy, double sl, double xsje, double xscb, double spje,  int spqtls_id, int ghs_id, int ygh_id, string rkdh, string sm, int rkd_id)
        {
            
            #region 销售处理
            
            try
            {
                // cbjhj is the unit price xsje / sl rounded to two places and made positive, or 0
                // when sl is 0. Example: xsje 90 and sl -3 give round(-30, 2) = -30, stored as 30.
                double cbjhj = 0;
                if (sl != 0)
                {
                    cbjhj = Math.Abs(Math.Round(xsje / sl, 2));
                }
                int cklx = 0;
               
                // GetSPZL loads the product fields copied into the row. When it returns false
                // (spzl_id 0, no product, a NULL xl_id or an error), 0 is returned and nothing is
                // inserted.
                if (this.GetSPZL() == false)
                {
                    return 0;
                }
                const string InsertQuery=@"INSERT INTO SPCK_Table (spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,spdl_id,bztime,CKYY,SPLSJ,cbjhj,SPSL,SPJE,GHS_id,YGH_id,rkysw,sm,spqtls_id,xsje,xscb,rkd_id,xl_id,spkh,spsize)  VALUES (@spmc,@sptm,@sphh,@spdw,@spgg,@rkdh,@CKDateTime,@spzl_id,@spdl_id,@bztime,@CKYY,@SPLSJ,@cbjhj,@SPSL,@SPJE,@GHS_id,@YGH_id,@rkysw,@sm,@spqtls_id,@xsje,@xscb,@rkd_id,@xl_id,@spkh,@spsize)";

                using (SQLiteCommand cmd = new SQLiteCommand(InsertQuery, this.con))
                {

                    cmd.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = spmc;
                    cmd.Parameters.Add("@sptm", DbType.String, 50, "sptm").Value = sptm;
                    cmd.Parameters.Add("@sphh", DbType.String, 50, "sphh").Value = sphh;
                    cmd.Parameters.Add("@spdw", DbType.String, 50, "spdw").Value = spdw;
                    cmd.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = spgg;
                    cmd.Parameters.Add("@spkh", DbType.String, 50, "spkh").Value = spkh;
                    cmd.Parameters.Add("@spsize", DbType.String, 50, "spsize").Value = spsize;
                    // A null or empty rkdh, a null sm and a spqtls_id of 0 are all stored as NULL
                    // rather than as empty values.
                    if (string.IsNullOrEmpty(rkdh))
                    {
                        cmd.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value = DBNull.Value;
                    }
                    else
                    {
                        cmd.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value = rkdh;
                    }
                    // CKDateTime is the current local time as text; bztime is stored as NULL and
                    // rkysw as false.
                    cmd.Parameters.Add("@CKDateTime", DbType.DateTime, 4, "CKDateTime").Value = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    cmd.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = spzl_id;
                    cmd.Parameters.Add("@spdl_id", DbType.Int32, 4, "spdl_id").Value = spdl_id;
                    cmd.Parameters.Add("@bztime", DbType.DateTime, 4, "bztime").Value = DBNull.Value;

                    cmd.Parameters.Add("@CKYY", DbType.Int32, 4, "CKYY").Value = ckyy;               
                    cmd.Parameters.Add("@SPLSJ", DbType.Double, 8, "SPLSJ").Value = splsj;
                    cmd.Parameters.Add("@cbjhj", DbType.Double, 8, "cbjhj").Value = cbjhj;
                    cmd.Parameters.Add("@GHS_id", DbType.Int32, 4, "GHS_id").Value = ghs_id;
                    cmd.Parameters.Add("@YGH_id", DbType.Int32, 4, "YGH_id").Value = ygh_id;
                    cmd.Parameters.Add("@rkysw", DbType.Boolean, 1, "rkysw").Value = false;
                    if (sm != null)
                    {
                        cmd.Parameters.Add("@sm", DbType.String, 500, "sm").Value = sm;
                    }
                    else
                    {
                        cmd.Parameters.Add("@sm", DbType.String, 500, "sm").Value = DBNull.Value;
                    }
                    // spqtls_id is the document link on which GetRKTB, Gettgd and GetskdskMX sum
                    // xsje. A row stored with NULL here counts toward no document's total.
                    if (spqtls_id == 0)
                    {
                        cmd.Parameters.Add("@spqtls_id", DbType.Int32, 4, "spqtls_id").Value = DBNull.Value;
                    }
                    else
                    {
                        cmd.Parameters.Add("@spqtls_id", DbType.Int32, 4, "spqtls_id").Value = spqtls_id;
                    }
                   
                    cmd.Parameters.Add("@SPJE", DbType.Double, 8, "SPJE").Value = spje;
                    cmd.Parameters.Add("@xsje", DbType.Double, 8, "xsje").Value = xsje;
                    cmd.Parameters.Add("@xscb", DbType.Double, 8, "xscb").Value = xscb;
                    cmd.Parameters.Add("@SPSL", DbType.Double, 8, "SPSL").Value = sl;
                    if (cklx == 0)
                    {
                        cmd.Parameters.Add("@rkd_id", DbType.Int32, 4, "rkd_id").Value = DBNull.Value;
                    }
                    else
                    {
                        cmd.Parameters.Add("@rkd_id", DbType.Int32, 4, "rkd_id").Value = rkd_id;
                    }
                    
                    cmd.Parameters.Add("@xl_id", DbType.Int32, 4, "xl_id").Value = xl_id;
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        return 0;
                    }
                    
                }
                int ckid = 0;

                // The new row's id is read back as the largest id in SPCK_Table. This is correct
                // as long as no other insert into that table comes between the two statements.
                string SQLstatement0 = string.Format("select max(id) as [id] FROM SPCK_Table");
                using (SQLiteCommand cmd0 = new SQLiteCommand(SQLstatement0, this.con))
                {
                    SQLiteDataReader reader0 = cmd0.ExecuteReader();
                    if (reader0.HasRows == false)
                    {
                        reader0.Close();
                        return 0;
                    }
                    while (reader0.Read())
                    {
                        ckid = Convert.ToInt32(reader0["id"]);

                    }
                    reader0.Close();
                }
                // Returns the id of the stock-out row, or 0 on any failure before this point.
                return ckid;
            }
            catch (Exception e)
            {
                return 0;
            }
            #endregion
        }
        #endregion
        
    }
}
