/*
 * Reads and writes SQLite records for stock-in receipts (rkd_table), payment slips (FKD_Table),
 * payments against receipts (rkfkmx_table) and goods movement rows (spck_table), and builds
 * receipt summary reports from them. Every query runs on the public connection con, which the
 * caller must open first, because nothing here opens or closes it. Most queries clear one of
 * several DataTable fields, refill it and return that same instance, so a later call replaces rows
 * a caller already holds. The parameterless getters return the last filled table. Payment entry
 * calls GetfkdfkMX to build the grid, InsterTemp and RemoveTempRow to edit it, and SaveTemp to
 * write the added rows, while goods rows are written by setting spzl_id and then calling SPCK,
 * which loads the item through GetSPZL first.
 */
using System;
using System.Linq;
using System.Data.SQLite;
using System.Data;
using System.Windows.Forms;
using System.Threading;

namespace TordaVik
{
    public class YFZDClass
    {
        #region 应付账款

        /// <summary>
        /// Set, when not null, by the catch blocks of GetrkfkMX, GetfkdfkMX and both Getrkd
        /// overloads, so a caller waiting on it is released when one of those queries throws. No
        /// other method signals it, and nothing here resets it.
        /// </summary>
        public System.Threading.ManualResetEvent ent;
        /// <summary>
        /// Every method builds its commands on this connection without opening it, so it must
        /// already be open. No method starts a transaction, so each statement commits on its own.
        /// </summary>
        public System.Data.SQLite.SQLiteConnection con;
        /// <summary>
        /// Input to SPCK. It must be nonzero and name an SPZL_Table row, or GetSPZL returns false
        /// and SPCK inserts nothing. GetSPZL then writes back the id read from that row.
        /// </summary>
        public int spzl_id;
        /// <summary>
        /// GetSPZL fills the text fields, spdl_id, splsj, spdqzkj and xl_id from the row chosen by
        /// spzl_id. A NULL text column becomes null and a NULL spdl_id or splsj becomes 0. SPCK
        /// then copies all of them except spdqzkj into the new SPCK_Table row.
        /// </summary>
        public string spmc;
        public string sptm;
        public string sphh;  //货号;
        public string spdw;
        public string spgg;
        public string spkh;
        public string spsize;
        public int spdl_id;
        public double splsj;
        public double spdqzkj;
        public double sppjjj;
        public double spkc;
        public int xl_id;

 
        /// <summary>
        /// The payment grid, shared by GetrkfkMX, GetfkdfkMX, InsterTemp, RemoveTempRow, SaveTemp
        /// and Getfkmx. Clear removes rows but keeps columns, and Fill adds any missing ones. After
        /// both loaders have run, the table holds the union of their columns, and columns the
        /// latest query did not return are NULL.
        /// </summary>
        private DataTable rkfkmx_table = new System.Data.DataTable();
        /// <summary>
        /// Loads every payment row recorded against one receipt id. Correlated subqueries add the
        /// employee name, the receipt number and the payment slip number, and each of these is NULL
        /// when no matching row exists.
        /// </summary>
        public DataTable GetrkfkMX(int rkd_id)
        {
            // The table is emptied before the try, so after a failure the caller still holding it
            // sees no rows while receiving null.
            rkfkmx_table.Clear();
            try
            {
                String sqlstring = null;
                sqlstring = string.Format("select id,rkdtb_id,fktime,yfk,mck,sm,fkd_id ,(select ygmc from LSH_TABLE where LSH_TABLE.[ind]=rkfkmx_table.yg_id) as [ygmc] ,(select rkdh from rkd_table where rkd_table.[id]=rkfkmx_table.rkdtb_id) as [rkdh] ,(select fkdh from FKD_Table where FKD_Table.[id]=rkfkmx_table.fkd_id) as [fkdh]  from rkfkmx_table where rkdtb_id={0}  ", rkd_id.ToString());
                SQLiteDataAdapter da = new SQLiteDataAdapter(sqlstring, con);
                da.Fill(rkfkmx_table);
                return rkfkmx_table;
            }
            catch(Exception )
            {
                // Signals a waiting caller that the load failed. A null ent only suppresses the
                // signal.
                if (ent != null)
                {
                    ent.Set();
                }
                return null;
            }
        }



        

        /// <summary>
        /// Inserts one payment row stamped with the current time and returns its id. A statement
        /// that changes nothing returns 0, and so does any exception.
        /// </summary>
        public int InsterYFK(int rkdtb_id,int yg_id,double yfk,double mck ,string sm ,int fkd_id)
        {
            try
            {

                String sqlstring = null;                
                sqlstring = "INSERT INTO rkfkmx_table (rkdtb_id,fktime,yg_id,yfk,mck,sm,fkd_id) VALUES (@rkdtb_id,@fktime,@yg_id,@yfk,@mck,@sm,@fkd_id)";
                using (SQLiteCommand cmd = new SQLiteCommand(sqlstring, this.con))
                {
                    cmd.Parameters.Add("@rkdtb_id", DbType.Int32, 4, "rkdtb_id").Value = rkdtb_id;
                    // The time is stored as text in year-month-day hour:minute:second order.
                    // Compared as text this sorts chronologically, which the fktime < comparisons
                    // in GetfkdfkMX and the between filters elsewhere depend on.
                    cmd.Parameters.Add("@fktime",  DbType.DateTime,4,"fktime").Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    cmd.Parameters.Add("@yg_id", DbType.Int32, 4, "yg_id").Value = yg_id;
                    cmd.Parameters.Add("@yfk", DbType.Double, 8, "yfk").Value = yfk;
                    cmd.Parameters.Add("@mck", DbType.Double, 8, "mck").Value = mck;
                    cmd.Parameters.Add("@sm", DbType.String, 200, "sm").Value = sm;
                    cmd.Parameters.Add("@fkd_id", DbType.Int32, 4, "fkd_id").Value = fkd_id;
                    // No rows affected is reported with the same 0 as an exception, so callers
                    // treat 0 as not written.
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        return 0;
                    }
                }

                int returnvalue = 0;
                // The id returned is max(id) read right after the insert, taken as the id of the
                // row just written.
                string sqlstring2 = string.Format("select max(id) as [id] FROM rkfkmx_table");                 
                SQLiteCommand mycom2 = new SQLiteCommand(sqlstring2, this.con);
                using (mycom2)
                {
                    SQLiteDataReader sdr = mycom2.ExecuteReader();
                    if (!sdr.HasRows)
                    {
                        sdr.Close();
                        return 0;
                    }
                    // An aggregate query yields exactly one row, so this loop runs once. A NULL
                    // max would make Convert.ToInt32 throw, and the catch would return 0.
                    while (sdr.Read())
                    {
                        returnvalue = Convert.ToInt32(sdr["id"]);
                    }
                    sdr.Close();
                    return returnvalue;
                }


            }
            catch (Exception )
            {
                return 0;
            }
        }


        private DataTable fkd_table = new System.Data.DataTable();
        /// <summary>
        /// Loads the payment rows of one payment slip into the same rkfkmx_table used by GetrkfkMX,
        /// renaming yfk to bcfk. For each row it adds the receipt total rkzje, the amount paid
        /// earlier yfkje, and the balance qk, which is rkzje minus yfkje. These extra columns are
        /// what InsterTemp writes to, so this must run before new rows are added.
        /// </summary>
        public DataTable GetfkdfkMX(int fkd_id)
        {
            // Clears the shared payment grid, so any unsaved rows added by InsterTemp are
            // discarded.
            rkfkmx_table.Clear();
            try
            {
                String sqlstring = null;
                // Only payments with a strictly earlier fktime count toward yfkje. Example: a
                // receipt totalling 500 with payments of 200 at one time and 100 a minute later
                // gives the later row yfkje 200 and qk 300. The first row has no earlier payments,
                // so sum() is NULL, and both yfkje and qk are NULL. Rows sharing one timestamp do
                // not count one another.
                sqlstring = string.Format("select a.id,a.rkdtb_id,a.fktime,a.yfk as [bcfk],a.mck,a.sm,a.fkd_id  ,(select ygmc from LSH_TABLE where LSH_TABLE.[ind]=a.yg_id) as [ygmc] ,(select rkdh from rkd_table where rkd_table.[id]=a.rkdtb_id) as [rkdh] ,(select fkdh from FKD_Table where FKD_Table.[id]=a.fkd_id) as [fkdh] ,(select sum(spck_table.[SPJE]) from spck_table where spck_table.rkd_id=a.[rkdtb_id]) as [rkzje] ,(select sum(b.[yfk]) from rkfkmx_table as b where b.[rkdtb_id]=a.[rkdtb_id] and (b.[fktime] < a.[fktime]) ) as [yfkje] ,((select sum(spck_table.[SPJE]) from spck_table where spck_table.rkd_id=a.[rkdtb_id]) -(select sum(c.[yfk]) from rkfkmx_table as c where c.[rkdtb_id]=a.[rkdtb_id] and (c.[fktime] < a.[fktime]))) as [qk]  from rkfkmx_table as a where a.fkd_id={0}    ", fkd_id.ToString());
                SQLiteDataAdapter da = new SQLiteDataAdapter(sqlstring, con);
                da.Fill(rkfkmx_table);

                return rkfkmx_table;
            }
            catch (Exception)
            {
                if (ent != null)
                {
                    ent.Set();
                }
                return null;
            }
        }



        /// <summary>
        /// Appends an unsaved payment row to the grid for SaveTemp to write. The yfk argument goes
        /// into bcfk, the column name GetfkdfkMX uses. If the grid lacks any column set here, such
        /// as bcfk or qk, the indexer throws, the empty catch swallows the error and the row is not
        /// added.
        /// </summary>
        public void InsterTemp(int rkdtb_id, int yg_id, double yfk, double mck, string sm, int fkd_id ,double rkzje,double yfkje ,double qk,string rkdh)
        {
            try
            {
                DataRow dr = rkfkmx_table.NewRow();
                dr["rkdtb_id"] = rkdtb_id;
                // The payment time stays empty in the grid, because SaveTemp supplies one
                // timestamp for the whole save.
                dr["fktime"] = System.DBNull.Value;
                dr["bcfk"] = yfk;
                dr["mck"] = mck;
                dr["fkd_id"] = fkd_id;
               dr["rkzje"] = rkzje;
                dr["yfkje"] = yfkje;
               dr["qk"] = qk;
                // A null remark is stored as DBNull, which the DataRow indexer needs in place of a
                // C# null.
                if (sm == null)
                {
                    dr["sm"] = System.DBNull.Value;
                }
                else
                {
                    dr["sm"] = sm;
                }
                dr["rkdh"] = rkdh;
                // Rows.Add gives the row the Added state, and that state is the only way SaveTemp
                // tells new rows from loaded ones.
                rkfkmx_table.Rows.Add(dr);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Drops a grid row by index, which lets the grid's row positions match the table's.
        /// RowCollection.RemoveAt takes the row out entirely and deletes nothing in the database,
        /// so removing a loaded row only hides it. An out-of-range index throws, and the empty
        /// catch ignores it.
        /// </summary>
        public void RemoveTempRow(int sel)
        {
            try
            {
                rkfkmx_table.Rows.RemoveAt(sel);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Every row InsterTemp added to the working grid is written as a payment under fkd_id with
        /// mck forced to 0. This returns false on the first insert that changes nothing. Rows
        /// already written stay written, since there is no transaction. An empty grid returns
        /// true.
        /// </summary>
        public bool SaveTemp(int fkd_id,int yg_id)
        {
            try
            {
                String sqlstring = null;
                sqlstring = "INSERT INTO rkfkmx_table (rkdtb_id,fktime,yg_id,yfk,mck,sm,fkd_id) VALUES (@rkdtb_id,@fktime,@yg_id,@yfk,@mck,@sm,@fkd_id)";
                using (SQLiteCommand cmd = new SQLiteCommand(sqlstring, this.con))
                {
                    // The time is formatted once before the loop, so every row written in one save
                    // gets the same fktime. GetfkdfkMX therefore never counts these rows as
                    // earlier than one another.
                    string times=DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    for (int i = 0; i < rkfkmx_table.Rows.Count; i++)
                    {
                        // Only rows added by InsterTemp are written; rows read from the database
                        // by GetfkdfkMX are stored already.
                        if (rkfkmx_table.Rows[i].RowState == System.Data.DataRowState.Added)
                        {
                            cmd.Parameters.Add("@rkdtb_id", DbType.Int32, 4, "rkdtb_id").Value = rkfkmx_table.Rows[i]["rkdtb_id"];
                            cmd.Parameters.Add("@fktime", DbType.DateTime, 4, "fktime").Value = times;
                            cmd.Parameters.Add("@yg_id", DbType.Int32, 4, "yg_id").Value = yg_id;
                            // The amount comes from bcfk, the renamed column, and is written back
                            // to the yfk column in the table.
                            cmd.Parameters.Add("@yfk", DbType.Double, 8, "yfk").Value = rkfkmx_table.Rows[i]["bcfk"];
                            cmd.Parameters.Add("@mck", DbType.Double, 8, "mck").Value = 0;
                            // A remark that InsterTemp stored as DBNull is written as NULL.
                            cmd.Parameters.Add("@sm", DbType.String, 200, "sm").Value = rkfkmx_table.Rows[i]["sm"];
                            cmd.Parameters.Add("@fkd_id", DbType.Int32, 4, "fkd_id").Value = fkd_id;
                            if (cmd.ExecuteNonQuery() == 0)
                            {
                                return false;
                            }
                        }
                    }

                    // AcceptChanges is not called here, so written rows keep the Added state.
                    return true;

                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the grid instance itself, with both loaded and unsaved rows, and runs no query.
        /// </summary>
        public DataTable Getfkmx()
        {
            try
            {
                return rkfkmx_table;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion

        #region 入库单

        /// <summary>
        /// Shared by both Getrkd overloads and returned by GetPRTB, so each lookup replaces the
        /// previous result.
        /// </summary>
        private DataTable rkd_table = new System.Data.DataTable();
        /// <summary>
        /// Lists the receipts whose rktime falls in a date range. ghs_id 0 means every supplier,
        /// and ff 0 keeps only receipts with an outstanding balance. The zje column sums SPJE only
        /// over CKYY=1 rows, while yfk sums all of the receipt's spck rows. yzf is the amount paid,
        /// and zbr is the employee name.
        /// </summary>
        public DataTable Getrkd(string starttime, string endtime,int ghs_id,int ff)
        {
            // Null or blank bounds return null before the table is cleared, so the previous result
            // stays in rkd_table for GetPRTB.
            if(starttime==null||endtime==null)
            {
                return null;
            }

            if(starttime.Trim().Length==0||endtime.Trim().Length==0)
            {
                return null;
            }
            rkd_table.Clear();
            try
            {
                           String sqlstring = null;

                           // With ff 0, only rows passing qk<>0 are kept. Because NULL<>0 is not
                           // true, a receipt with no spck rows, whose qk is NULL, is dropped along
                           // with settled ones.
                           if (ff==0)
                           {
                               if (ghs_id == 0)
                               {
                                   // qk is the receipt total minus the amount paid, each rounded
                                   // to 2 places before subtracting. This keeps float sums such as
                                   // 100.004 - 100.0 from showing as a tiny non-zero balance. With
                                   // no payments yet, the whole total is owed.
                                   sqlstring = "select id,[rkdh],[rktime],[yg_id],[ghs_id],[ghsmc],[sm] ,(select sum(spck_table.[SPJE]) from spck_table where  spck_table.rkd_id=rkd_table.id and spck_table.CKYY=1 ) as [zje] ,(select sum(spck_table.[SPJE]) from spck_table where  spck_table.rkd_id=rkd_table.id ) as [yfk] ,(select sum(rkfkmx_table.[yfk]) from rkfkmx_table where rkfkmx_table.[rkdtb_id]=rkd_table.[id]) as [yzf] ,(round((select sum(spck_table.[SPJE]) from spck_table where  spck_table.rkd_id=rkd_table.id ),2)  - ifnull(round((select sum(rkfkmx_table.[yfk]) from rkfkmx_table where rkfkmx_table.[rkdtb_id]=rkd_table.[id]),2),0)) as [qk]  ,(select lsh_table.[ygmc] from lsh_table where lsh_table.ind=rkd_table.yg_id) as [zbr] from rkd_table where  rktime between @starttime and @endtime and qk<>0 order by rktime  ";

                               }
                               else
                               {
                                   // ghs_id is an int, so formatting it into the SQL adds only
                                   // digits. The dates are still bound as parameters.
                                   sqlstring = string.Format("select id,[rkdh],[rktime],[yg_id],[ghs_id],[ghsmc],[sm] ,(select sum(spck_table.[SPJE]) from spck_table where  spck_table.rkd_id=rkd_table.id and spck_table.CKYY=1 ) as [zje] ,(select sum(spck_table.[SPJE]) from spck_table where  spck_table.rkd_id=rkd_table.id ) as [yfk] ,(select sum(rkfkmx_table.[yfk]) from rkfkmx_table where rkfkmx_table.[rkdtb_id]=rkd_table.[id]) as [yzf] ,(round((select sum(spck_table.[SPJE]) from spck_table where  spck_table.rkd_id=rkd_table.id ),2)  - ifnull(round((select sum(rkfkmx_table.[yfk]) from rkfkmx_table where rkfkmx_table.[rkdtb_id]=rkd_table.[id]),2),0)) as [qk]  ,(select lsh_table.[ygmc] from lsh_table where lsh_table.ind=rkd_table.yg_id) as [zbr] from rkd_table where  rktime between @starttime and @endtime and qk<>0 and ghs_id={0} order by rktime  ", ghs_id);
                               }
                           }
                           else
                           {
                               // A nonzero ff drops the balance filter and lists every receipt in
                               // the range, settled or not.
                               if (ghs_id == 0)
                               {
                                   sqlstring = "select id,[rkdh],[rktime],[yg_id],[ghs_id],[ghsmc],[sm] ,(select sum(spck_table.[SPJE]) from spck_table where  spck_table.rkd_id=rkd_table.id and spck_table.CKYY=1 ) as [zje] ,(select sum(spck_table.[SPJE]) from spck_table where  spck_table.rkd_id=rkd_table.id ) as [yfk] ,(select sum(rkfkmx_table.[yfk]) from rkfkmx_table where rkfkmx_table.[rkdtb_id]=rkd_table.[id]) as [yzf] ,(round((select sum(spck_table.[SPJE]) from spck_table where  spck_table.rkd_id=rkd_table.id ),2)  - ifnull(round((select sum(rkfkmx_table.[yfk]) from rkfkmx_table where rkfkmx_table.[rkdtb_id]=rkd_table.[id]),2),0)) as [qk]  ,(select lsh_table.[ygmc] from lsh_table where lsh_table.ind=rkd_table.yg_id) as [zbr] from rkd_table where  rktime between @starttime and @endtime  order by rktime  ";
                               }
                               else
                               {
                                   sqlstring = string.Format("select id,[rkdh],[rktime],[yg_id],[ghs_id],[ghsmc],[sm] ,(select sum(spck_table.[SPJE]) from spck_table where  spck_table.rkd_id=rkd_table.id and spck_table.CKYY=1 ) as [zje] ,(select sum(spck_table.[SPJE]) from spck_table where  spck_table.rkd_id=rkd_table.id ) as [yfk] ,(select sum(rkfkmx_table.[yfk]) from rkfkmx_table where rkfkmx_table.[rkdtb_id]=rkd_table.[id]) as [yzf] ,(round((select sum(spck_table.[SPJE]) from spck_table where  spck_table.rkd_id=rkd_table.id ),2)  - ifnull(round((select sum(rkfkmx_table.[yfk]) from rkfkmx_table where rkfkmx_table.[rkdtb_id]=rkd_table.[id]),2),0)) as [qk]  ,(select lsh_table.[ygmc] from lsh_table where lsh_table.ind=rkd_table.yg_id) as [zbr] from rkd_table where  rktime between @starttime and @endtime  and ghs_id={0} order by rktime  ", ghs_id);
                               }
                           }
                           SQLiteDataAdapter da = new SQLiteDataAdapter(sqlstring, con);
                           // Dates are compared as text. The start gets " 00:00 " with a trailing
                           // space, and the end gets " 23:59:59", so the whole end day is covered.
                           da.SelectCommand.Parameters.AddWithValue("@starttime", starttime + " 00:00 ");
                           da.SelectCommand.Parameters.AddWithValue("@endtime", endtime + " 23:59:59");
                           // The text comparison works because a space sorts below a colon. The
                           // start bound, the day followed by 00:00 and a space, therefore sorts
                           // below the day at 00:00:00, so the first second of the start day is
                           // included. An rktime stored in another text format would compare
                           // differently.
                           da.Fill(rkd_table);
                           return rkd_table;
            }
            catch(Exception )
            {
                if (ent != null)
                {
                    ent.Set();
                }
                return null;
            }
        }

        /// <summary>
        /// Looks up receipts by exact number, with no date or balance filter. This query has no zje
        /// column. Because Clear keeps columns, a zje column left by the range overload stays in
        /// the table with NULL values.
        /// </summary>
        public DataTable Getrkd(string rkdh)
        {
            rkd_table.Clear();
            try
            {
                String sqlstring = null;

             
                sqlstring = "select id,[rkdh],[rktime],[yg_id],[ghs_id],[ghsmc],[sm] ,(select sum(spck_table.[SPJE]) from spck_table where  spck_table.rkd_id=rkd_table.id ) as [yfk] ,(select sum(rkfkmx_table.[yfk]) from rkfkmx_table where rkfkmx_table.[rkdtb_id]=rkd_table.[id]) as [yzf] ,(round((select sum(spck_table.[SPJE]) from spck_table where  spck_table.rkd_id=rkd_table.id ),2)  - ifnull(round((select sum(rkfkmx_table.[yfk]) from rkfkmx_table where rkfkmx_table.[rkdtb_id]=rkd_table.[id]),2),0)) as [qk]  ,(select lsh_table.[ygmc] from lsh_table where lsh_table.ind=rkd_table.yg_id) as [zbr] from rkd_table where  rkdh=@rkdh order by rktime  ";
                SQLiteDataAdapter da = new SQLiteDataAdapter(sqlstring, con);
                // A null number is bound as the empty string, so it matches only receipts whose
                // rkdh is empty.
                da.SelectCommand.Parameters.AddWithValue("@rkdh", (object)rkdh ?? string.Empty);
                da.Fill(rkd_table);
                
        
                return rkd_table;
            }
            catch (Exception)
            {
                if (ent != null)
                {
                    ent.Set();
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the id of the receipt with this exact number. If several receipts share the
        /// number, the loop keeps the last row read. No match, a null number treated as empty, or
        /// any exception gives 0.
        /// </summary>
        public int GetRKDid(string rkdh)
        {
            try
            {
                int returnvalue = 0;
                String sqlstring = "select id from rkd_table where rkdh=@rkdh";
                SQLiteCommand mycom = new SQLiteCommand(sqlstring, this.con);
                mycom.Parameters.AddWithValue("@rkdh", (object)rkdh ?? string.Empty);
                using (mycom)
                {
                    SQLiteDataReader sdr = mycom.ExecuteReader();
                    if (!sdr.HasRows)
                    {
                        sdr.Close();
                        return 0;
                    }
                    while (sdr.Read())
                    {
                        returnvalue = Convert.ToInt32(sdr["id"]);
                    }
                    sdr.Close();

                    return returnvalue;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Inserts a receipt header stamped with the current time and returns its id, read back as
        /// max(id) as in InsterYFK. Zero rows affected or any exception gives 0.
        /// </summary>
        public int InstRKD(string rkdh, int yg_id, int ghs_id, string ghsmc, string sm)
        {
            try
            {
                String sqlstring = null;
                sqlstring = "INSERT INTO rkd_table (rkdh,rktime,yg_id,ghs_id,ghsmc,sm)  VALUES (@rkdh,@rktime,@yg_id,@ghs_id,@ghsmc,@sm)";
                using (SQLiteCommand cmd = new SQLiteCommand(sqlstring, this.con))
                {
                    cmd.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value = rkdh;
                    string times = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    // rktime is stored as sortable text, which the between filter in Getrkd
                    // compares against padded date strings.
                    cmd.Parameters.Add("@rktime", DbType.DateTime, 4, "rktime").Value = times;
                    cmd.Parameters.Add("@yg_id", DbType.Int32, 4, "yg_id").Value = yg_id;
                    cmd.Parameters.Add("@ghs_id", DbType.Int32, 4, "ghs_id").Value = ghs_id;
                    cmd.Parameters.Add("@ghsmc", DbType.String, 50, "ghsmc").Value = ghsmc;
                    cmd.Parameters.Add("@sm", DbType.String, 50, "sm").Value = sm;
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        return 0;
                    }
                }

                int returnvalue = 0;
                string sqlstring2 = string.Format("select max(id) as [id] FROM rkd_table");
                SQLiteCommand mycom2 = new SQLiteCommand(sqlstring2, this.con);
                using (mycom2)
                {
                    SQLiteDataReader sdr = mycom2.ExecuteReader();
                    if (!sdr.HasRows)
                    {
                        sdr.Close();
                        return 0;
                    }
                    while (sdr.Read())
                    {
                        returnvalue = Convert.ToInt32(sdr["id"]);
                    }
                    sdr.Close();
                    return returnvalue;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Deletes one receipt header by id and returns the count ExecuteNonQuery reports, or 0 on
        /// an exception.
        /// </summary>
        public int DelRKD(int id)
        {
            try
            {
                String sqlstring = string.Format("PRAGMA foreign_keys=1;delete from rkd_table where id={0};", id.ToString());

                SQLiteCommand mycom = new SQLiteCommand(sqlstring, this.con);
                int returnvalue = mycom.ExecuteNonQuery();
                return returnvalue;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Changes only the remark of one receipt. It returns the number of rows updated, which is
        /// 0 when no receipt has that id or when an exception occurs.
        /// </summary>
        public int UpdataRKD(int id ,string sm)
        {
            try
            {
                String sqlstring ;
                sqlstring = "update rkd_table set sm=@sm  where id=@id ";
                using (SQLiteCommand cmd = new SQLiteCommand(sqlstring, this.con))
                {
            
                    cmd.Parameters.Add("@sm", DbType.String, 50, "sm").Value = sm;

                    cmd.Parameters.Add("@id", DbType.Int32, 4, "id").Value = id;

                    int i = cmd.ExecuteNonQuery();
                    return i;                
                }

            }
            catch (Exception )
            {
                return 0;
            }
       
        }


  


        /// <summary>
        /// Returns rkd_table as the last Getrkd call left it, without querying.
        /// </summary>
        public DataTable GetPRTB()
        {
            try
            {
                return rkd_table;
            }
            catch (Exception)
            {
                return null;
            }
        }


        #endregion

        #region 付款单
        /// <summary>
        /// Inserts a payment slip header stamped with the current time and returns its id, read
        /// back as max(id). Zero rows affected or any exception gives 0. The returned id is what
        /// SaveTemp and InsterYFK take as fkd_id.
        /// </summary>
        public int InstFKD(string fkdh, int yg_id, int ghs_id, string ghsmc, string sm)
        {
            try
            {
                String sqlstring = null;
                sqlstring = "INSERT INTO FKD_Table (fkdh,FKTime,yg_id,ghs_id,ghsmc,sm)  VALUES (@fkdh,@FKTime,@yg_id,@ghs_id,@ghsmc,@sm)";
                using (SQLiteCommand cmd = new SQLiteCommand(sqlstring, this.con))
                {
                    cmd.Parameters.Add("@fkdh", DbType.String, 50, "fkdh").Value = fkdh;
                    string times = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    // FKTime uses the same sortable text format as the other time columns.
                    cmd.Parameters.Add("@FKTime", DbType.DateTime, 4, "FKTime").Value = times;
                    cmd.Parameters.Add("@yg_id", DbType.Int32, 4, "yg_id").Value = yg_id;
                    cmd.Parameters.Add("@ghs_id", DbType.Int32, 4, "ghs_id").Value = ghs_id;
                    cmd.Parameters.Add("@ghsmc", DbType.String, 50, "ghsmc").Value = ghsmc;
                    cmd.Parameters.Add("@sm", DbType.String, 50, "sm").Value = sm;
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        return 0;
                    }
                }

                int returnvalue = 0;
                string sqlstring2 = string.Format("select max(id) as [id] FROM FKD_Table");
                SQLiteCommand mycom2 = new SQLiteCommand(sqlstring2, this.con);
                using (mycom2)
                {
                    SQLiteDataReader sdr = mycom2.ExecuteReader();
                    if (!sdr.HasRows)
                    {
                        sdr.Close();
                        return 0;
                    }
                    while (sdr.Read())
                    {
                        returnvalue = Convert.ToInt32(sdr["id"]);
                    }
                    sdr.Close();
                    return returnvalue;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }
        

        /// <summary>
        /// Deletes one payment slip by id, with foreign keys enabled on the connection first, as in
        /// DelRKD. It returns the count ExecuteNonQuery reports, or 0 on an exception.
        /// </summary>
        public int DelFKD(int id)
        {
            try
            {
                String sqlstring = string.Format("PRAGMA foreign_keys=1;delete from FKD_Table where id={0};", id.ToString());

                SQLiteCommand mycom = new SQLiteCommand(sqlstring, this.con);
                int returnvalue = mycom.ExecuteNonQuery();
                return returnvalue;
            }
            catch (Exception)
            {
                return 0;
            }
        }
        #endregion

        #region 入库明细
        /// <summary>
        /// Shared by GetRKTB(int) and GetRKTBForCX, so each replaces the other's rows.
        /// </summary>
        private DataTable rkmx_table = new System.Data.DataTable();

        /// <summary>
        /// Lists every spck row of one receipt id. Left joins add the supplier and employee names,
        /// which stay NULL when no match exists. kc sums SPSL over every spck row of the same item
        /// across the whole table, not just this receipt. On failure it returns null without
        /// signalling ent.
        /// </summary>
        public DataTable GetRKTB(int rkdh_id)
        {
            rkmx_table.Clear();

            try
            {
                String sqlstring = null;
                sqlstring = string.Format("SELECT b.id,b.spmc,b.sphh,b.CKDateTime,b.spdw,b.spzl_id,b.SPSL,b.SPJE as [SPJE],b.sm,b.rkd_id,b.cbjhj,b.rkdh ,b.sptm,b.spgg,b.sptm,b.spsize,b.spkh,c.GHS,d.ygmc ,(select sum(a.SPSL) From spck_table as a  where a.[spzl_id]=b.spzl_id ) as [kc] from spck_table as b left join GHS_Table as c on b.[GHS_id]=c.[id] left join LSH_Table as d on b.[YGH_id]=d.[ind] where b.rkd_id='{0}' ", rkdh_id.ToString());
                SQLiteDataAdapter da = new SQLiteDataAdapter(sqlstring, con);
                da.Fill(rkmx_table);
                
                return rkmx_table;
            }
            catch (Exception)
            {
                return null;
            }
           
        }



        /// <summary>
        /// Same listing as GetRKTB(int), but restricted to CKYY=1 rows, the same filter the summary
        /// reports use.
        /// </summary>
        public DataTable GetRKTBForCX(int rkdh_id)
        {
            rkmx_table.Clear();

            try
            {
                String sqlstring = null;
                sqlstring = string.Format("SELECT b.id,b.spmc,b.sphh,b.CKDateTime,b.spdw,b.spzl_id,b.SPSL,b.SPJE as [SPJE],b.sm,b.rkd_id,b.cbjhj,b.rkdh ,b.sptm,b.spgg,b.sptm,b.spsize,b.spkh,c.GHS,d.ygmc ,(select sum(a.SPSL) From spck_table as a  where a.[spzl_id]=b.spzl_id ) as [kc] from spck_table as b left join GHS_Table as c on b.[GHS_id]=c.[id] left join LSH_Table as d on b.[YGH_id]=d.[ind] where b.rkd_id='{0}' and b.CKYY=1 ", rkdh_id.ToString());
                SQLiteDataAdapter da = new SQLiteDataAdapter(sqlstring, con);
                da.Fill(rkmx_table);

                return rkmx_table;
            }
            catch (Exception)
            {
                return null;
            }

        }

        #endregion

        #region 进数据

        /// <summary>
        /// Reads the item named by spzl_id, left joined to its price row, into the item fields. It
        /// returns false when spzl_id is 0, when no row matches or when anything throws. When it
        /// fails partway through, fields set before the failure keep their new values.
        /// </summary>
        private bool GetSPZL()
        {
            if (this.spzl_id == 0)
            {
                return false;
            }
            try
            {
                String sqlstring = null;
                // The left join keeps items that have no SPJG_Table row. Their price columns come
                // back NULL, so splsj becomes 0.
                sqlstring = string.Format("SELECT a.id as id, a.spmc as [spmc], a.sptm as [sptm],a.sphh as [sphh],a.[abcl],a.spkh as [spkh],a.spsize as [spsize] ,a.spdl_id as [spdl_id], a.spdw as [spdw], a.spgg as [spgg] ,a.spjg_id,a.[xl_id], b.SPLSJ as [splsj], b.SPZDLSJ, b.SPDQZKJ,  b.[HYJ] as [SPHYJ],b.[jf],b.[SPZPSM], b.[SPJGRQ] as [SPJGRQ],b.[tj] FROM SPZL_Table  as a left JOIN SPJG_Table as b ON a.[spjg_id]=b.id where a.[id]={0}", this.spzl_id.ToString());
                SQLiteCommand mycom = new SQLiteCommand();
                mycom.Connection = this.con;
                mycom.CommandType = CommandType.Text;
                mycom.CommandText = sqlstring;
                SQLiteDataReader sdr = mycom.ExecuteReader();
                if (!sdr.HasRows)
                {
                    sdr.Close();
                    return false;
                }       
                // Only the first row is read, and at most one is expected for a single id.
                if (sdr.Read())
                {
                    if (sdr["spmc"] != System.Convert.DBNull)
                    {
                        this.spmc = Convert.ToString(sdr["spmc"]);
                    }
                    else
                    {
                        this.spmc = null;
                    }
                    if (sdr["sptm"] != System.Convert.DBNull)
                    {
                        this.sptm = Convert.ToString(sdr["sptm"]);
                    }
                    else
                    {
                        this.sptm = null;
                    }
              

                    if (sdr["sphh"] != System.Convert.DBNull)
                    {
                        this.sphh = Convert.ToString(sdr["sphh"]);
                    }
                    else
                    {
                        this.sphh = null;
                    }

                    if (sdr["spdw"] != System.Convert.DBNull)
                    {
                        this.spdw = Convert.ToString(sdr["spdw"]);
                    }
                    else
                    {
                        this.spdw = null;
                    }
                    if (sdr["spgg"] != System.Convert.DBNull)
                    {
                        this.spgg = Convert.ToString(sdr["spgg"]);
                    }
                    else
                    {
                        this.spgg = null;
                    }

                    if (sdr["spdl_id"] != System.Convert.DBNull)
                    {
                        this.spdl_id = Convert.ToInt32(sdr["spdl_id"]);
                    }
                    else
                    {
                        this.spdl_id = 0;
                    }


                    if (sdr["splsj"] != System.Convert.DBNull)
                    {
                        this.splsj = Convert.ToDouble(sdr["splsj"]);
                    }
                    else
                    {
                        this.splsj = 0;
                    }
                    // The current discount price defaults to the retail price. It is replaced by
                    // SPDQZKJ, or by 0 if that is NULL, only when tj is true. A NULL tj, as for
                    // an item with no price row, counts as false.
                    this.spdqzkj = this.splsj;
                    if (sdr["tj"] != System.Convert.DBNull && Convert.ToBoolean(sdr["tj"]))
                    {
                        if (sdr["SPDQZKJ"] != System.Convert.DBNull)
                        {
                            this.spdqzkj = Convert.ToDouble(sdr["SPDQZKJ"]);
                        }
                        else
                        {
                            this.spdqzkj = 0;
                        }
                    }
                    // spzl_id is reassigned from the row read, so it keeps the same value the
                    // lookup used.
                    this.spzl_id = Convert.ToInt32(sdr["id"]);
                    this.xl_id =Convert.ToInt32(sdr["xl_id"]);
                    if (sdr["spkh"] != System.Convert.DBNull)
                    {
                        this.spkh = Convert.ToString(sdr["spkh"]);
                    }
                    else
                    {
                        this.spkh = null;
                    }
                    if (sdr["spsize"] != System.Convert.DBNull)
                    {
                        this.spsize = Convert.ToString(sdr["spsize"]);
                    }
                    else
                    {
                        this.spsize = null;
                    }
                    

                  
                }
                sdr.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Inserts one spck row for the item in spzl_id and returns its id, read back as max(id).
        /// It returns 0 when GetSPZL fails, when nothing is inserted or when anything throws.
        /// Zero-valued spqtls_id and rkd_id and empty rkdh or sm are stored as NULL. Rows with CKYY
        /// 1 are the only ones the summary reports count.
        /// </summary>
        public int SPCK(int ckyy, double sl, double xsje, double xscb, double spje, int spqtls_id, int ghs_id, int ygh_id, string rkdh, string sm, int rkd_id)
        {
            try
            {
                double cbjhj = 0;
                if (sl!=0)
                {
                    // The unit cost is the absolute rounded amount per unit, and Math.Round rounds
                    // midpoints to even. For example, spje -250 with sl -10 gives 25, and spje 100
                    // with sl 3 gives 33.33. A zero quantity leaves cbjhj at 0 instead of
                    // dividing.
                    cbjhj=Math.Abs(Math.Round(spje / sl ,2));
                }

                // GetSPZL must succeed first, because the insert takes its item columns from the
                // fields it fills.
                if (this.GetSPZL())
                {
                    string sqlstring = "INSERT INTO SPCK_Table (spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,spdl_id,bztime,CKYY,SPLSJ,cbjhj,SPSL,SPJE,GHS_id,YGH_id,rkysw,sm,spqtls_id,xsje,xscb,rkd_id,xl_id,spkh,spsize)  VALUES (@spmc,@sptm,@sphh,@spdw,@spgg,@rkdh,@CKDateTime,@spzl_id,@spdl_id,@bztime,@CKYY,@SPLSJ,@cbjhj,@SPSL,@SPJE,@GHS_id,@YGH_id,@rkysw,@sm,@spqtls_id,@xsje,@xscb,@rkd_id,@xl_id,@spkh,@spsize)";
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlstring, this.con))
                    {
                        cmd.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = this.spmc;
                        cmd.Parameters.Add("@sptm", DbType.String, 50, "sptm").Value = this.sptm;
                        cmd.Parameters.Add("@sphh", DbType.String, 50, "sphh").Value = this.sphh;
                        cmd.Parameters.Add("@spdw", DbType.String, 50, "spdw").Value = this.spdw;
                        cmd.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = this.spgg;
                        cmd.Parameters.Add("@spkh", DbType.String, 50, "spkh").Value = this.spkh;

                        cmd.Parameters.Add("@spsize", DbType.String, 50, "spsize").Value = this.spsize;
                        // IsNullOrEmpty treats null and the empty string alike, and both are
                        // stored as NULL.
                        if (string.IsNullOrEmpty(rkdh))
                        {
                            cmd.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value = System.Convert.DBNull;
                        }
                        else
                        {
                            cmd.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value = rkdh;
                        }
                        cmd.Parameters.Add("@CKDateTime", DbType.DateTime, 4, "CKDateTime").Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        cmd.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = this.spzl_id;
                        cmd.Parameters.Add("@spdl_id", DbType.Int32, 4, "spdl_id").Value = this.spdl_id;
                        // bztime is written as NULL and rkysw as false on every new row.
                        cmd.Parameters.Add("@bztime", DbType.DateTime, 4, "bztime").Value = System.Convert.DBNull;
                        cmd.Parameters.Add("@CKYY", DbType.Int32, 4, "CKYY").Value = ckyy;
                        cmd.Parameters.Add("@SPLSJ", DbType.Double, 8, "SPLSJ").Value = this.splsj;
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
                            cmd.Parameters.Add("@sm", DbType.String, 500, "sm").Value = System.Convert.DBNull;
                        }
                        if (spqtls_id != 0)
                        {
                            cmd.Parameters.Add("@spqtls_id", DbType.Int32, 4, "spqtls_id").Value = spqtls_id;
                        }
                        else
                        {
                            cmd.Parameters.Add("@spqtls_id", DbType.Int32, 4, "spqtls_id").Value = System.Convert.DBNull;
                        }
                        cmd.Parameters.Add("@SPJE", DbType.Double, 8, "SPJE").Value = spje;

                        cmd.Parameters.Add("@xsje", DbType.Double, 8, "xsje").Value = xsje;
                        cmd.Parameters.Add("@xscb", DbType.Double, 8, "xscb").Value = xscb;

                        cmd.Parameters.Add("@SPSL", DbType.Double, 8, "SPSL").Value = sl;

                        // A row stored with a NULL rkd_id belongs to no receipt, so GetRKTB(int)
                        // and the receipt total subqueries will not find it.
                        if (rkd_id != 0)
                        {
                            cmd.Parameters.Add("@rkd_id", DbType.Int32, 4, "rkd_id").Value = rkd_id;
                        }
                        else
                        {
                            cmd.Parameters.Add("@rkd_id", DbType.Int32, 4, "rkd_id").Value = System.Convert.DBNull;
                        }

                        cmd.Parameters.Add("@xl_id", DbType.Int32, 4, "xl_id").Value = xl_id;


                        if (cmd.ExecuteNonQuery() == 0)
                        {
                            return 0;
                        }
                    }
                    int returnvalue = 0; ;
                    // Read back the same way as the other inserts, as the largest id in
                    // SPCK_Table.
                    string sqlstring2 = string.Format("select max(id) as [id] FROM SPCK_Table");
                    SQLiteCommand mycom2 = new SQLiteCommand(sqlstring2, this.con);
                    using (mycom2)
                    {
                        SQLiteDataReader sdr = mycom2.ExecuteReader();
                        if (!sdr.HasRows)
                        {
                            sdr.Close();
                            return 0;
                        }
                        while (sdr.Read())
                        {
                            returnvalue = Convert.ToInt32(sdr["id"]);
                        }
                        sdr.Close();
                        return returnvalue;
                    }
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }
        #endregion

        #region 入库汇总

        #region 按编码
        /// <summary>
        /// Shared by GetRKTB(string...), GetRKTBTM and GetPRHZTB. Being public, callers can also
        /// reach it directly.
        /// </summary>
        public System.Data.DataTable sprktemp_table = new System.Data.DataTable();
        /// <summary>
        /// Summarises CKYY=1 rows per item, grouped by all the descriptive columns, and orders them
        /// by spkh. A non-empty rkdh selects rows by exact receipt number and ignores the dates and
        /// ghsid. Otherwise the date range applies, with ghsid 0 meaning every supplier. Items
        /// whose descriptive text differs between rows come out as separate lines.
        /// </summary>
        public DataTable GetRKTB(string startdate, string enddate,int ghsid,string rkdh)
        {
            sprktemp_table.Clear();

            try
            {
                String sqlstring = null;
                if (string.IsNullOrEmpty(rkdh))
                {
                    if (ghsid == 0)
                    {
                        // The average cost is round(sum SPJE / sum SPSL, 2), and it is 0 when
                        // total quantity is 0 or negative. Example: rows with quantity 4 and
                        // amount 40 plus quantity 6 and amount 90 give spsl 10, SPJE 130 and an
                        // average of 13.
                        sqlstring = "SELECT spmc,sptm,sphh,spdw,spgg,spzl_id,sum(SPSL) as [spsl],sum(SPJE) as [SPJE],spsize,spkh ,(case  when  sum(SPSL)<=0  then 0 else round(sum(spje)/sum(SPSL),2) end) as [PJJJ] from spck_table where CKDateTime between @startdate and @enddate and (CKYY=1)    group by  spck_table.spmc,spck_table.sptm,spck_table.sphh,spck_table.spdw, spck_table.spgg,spck_table.spzl_id ,spck_table.spsize,spck_table.spkh  order by spck_table.spkh  ";

                    }
                    else
                    {
                        sqlstring = string.Format("SELECT spmc,sptm,sphh,spdw,spgg,spzl_id,sum(SPSL) as [spsl],sum(SPJE) as [SPJE],spsize,spkh ,(case  when  sum(SPSL)<=0  then 0 else round(sum(spje)/sum(SPSL),2) end) as [pjjj] from spck_table where CKDateTime between @startdate and @enddate and (CKYY=1) and GHS_id={0}    group by  spmc,sptm,sphh,spdw,spgg,spzl_id,spsize,spkh  order by spkh ", ghsid.ToString());
                       
                    }
                }
                else
                {
                    sqlstring = "SELECT spmc,sptm,sphh,spdw,spgg,spzl_id,sum(SPSL) as [spsl],sum(SPJE) as [SPJE],spsize,spkh ,(case  when  sum(SPSL)<=0  then 0 else round(sum(spje)/sum(SPSL),2) end) as [pjjj] from spck_table where rkdh=@rkdh  and CKYY=1     group by  spmc,sptm,sphh,spdw,spgg,spzl_id,spsize,spkh  order by spkh ";
                     
                }
                
                SQLiteDataAdapter da = new SQLiteDataAdapter(sqlstring, con);
                if (string.IsNullOrEmpty(rkdh))
                {
                    // The bounds here are padded with 00:00:00 and 23:59:59, so both whole days
                    // are included in the text comparison against CKDateTime.
                    da.SelectCommand.Parameters.AddWithValue("@startdate", startdate + " 00:00:00");
                    da.SelectCommand.Parameters.AddWithValue("@enddate", enddate + " 23:59:59");
                }
                else
                {
                    da.SelectCommand.Parameters.AddWithValue("@rkdh", rkdh);
                }
                da.Fill(sprktemp_table);
                return sprktemp_table;
            }
            catch (Exception )
            {
                return null;
            }

        }


        /// <summary>
        /// Returns the last summary left in sprktemp_table by GetRKTB(string...) or GetRKTBTM,
        /// without querying.
        /// </summary>
        public DataTable GetPRHZTB()
        {
            try
            {
                return sprktemp_table;
                
            }
            catch (Exception )
            {
                return null;
            }
        }
         #endregion

        #region 按条码
        /// <summary>
        /// With an empty rkdh it builds the same two summaries as GetRKTB(string...). A non-empty
        /// rkdh is treated as a search term instead of a receipt number, and the date range still
        /// applies while ghsid is ignored.
        /// </summary>
        public DataTable GetRKTBTM(string startdate, string enddate, int ghsid, string rkdh)
        {
            this.sprktemp_table.Clear();

            try
            {
                String sqlstring = null;
                if (string.IsNullOrEmpty(rkdh))
                {
                    if (ghsid == 0)
                    {
                        sqlstring = "SELECT spmc,sptm,sphh,spdw,spgg,spzl_id,sum(SPSL) as [spsl],sum(SPJE) as [SPJE],spsize,spkh ,(case  when  sum(SPSL)<=0  then 0 else round(sum(spje)/sum(SPSL),2) end) as [PJJJ] from spck_table where CKDateTime between @startdate and @enddate and (CKYY=1)    group by  spck_table.spmc,spck_table.sptm,spck_table.sphh,spck_table.spdw, spck_table.spgg,spck_table.spzl_id ,spck_table.spsize,spck_table.spkh  order by spck_table.spkh  ";

                    }
                    else
                    {
                        sqlstring = string.Format("SELECT spmc,sptm,sphh,spdw,spgg,spzl_id,sum(SPSL) as [spsl],sum(SPJE) as [SPJE],spsize,spkh ,(case  when  sum(SPSL)<=0  then 0 else round(sum(spje)/sum(SPSL),2) end) as [pjjj] from spck_table where CKDateTime between @startdate and @enddate and (CKYY=1) and GHS_id={0}    group by  spmc,sptm,sphh,spdw,spgg,spzl_id,spsize,spkh  order by spkh ", ghsid.ToString());
                       
                    }
                }
                else
                {
                    // The term matches spkh or sptm exactly, or appears anywhere in spmc or in the
                    // joined SPZLTOGHS.sm. SQLite LIKE ignores ASCII case, and % or _ inside the
                    // term act as wildcards. Because the join is inner, items with no SPZLTOGHS
                    // row are left out.
                    sqlstring = "SELECT spmc,sptm,sphh,spdw,spgg,spck_table.spzl_id as spzl_id,sum(SPSL) as [spsl],sum(SPJE) as [SPJE],spsize,spkh ,(case  when  sum(SPSL)<=0  then 0 else round(sum(spje)/sum(SPSL),2) end) as [pjjj] from spck_table join SPZLTOGHS as c on c.[spzl_id]=spck_table.[spzl_id]  where CKDateTime between @startdate and @enddate and (spkh=@rkdh or sptm=@rkdh or spmc like '%' || @rkdh || '%' or c.sm like '%' || @rkdh || '%') and CKYY=1     group by  spmc,sptm,sphh,spdw,spgg,spck_table.spzl_id,spsize,spkh  order by spkh ";
                 
                }

                SQLiteDataAdapter da = new SQLiteDataAdapter(sqlstring, con);
                // Both dates are bound in every branch, since the search branch uses them too.
                da.SelectCommand.Parameters.AddWithValue("@startdate", startdate + " 00:00:00");
                da.SelectCommand.Parameters.AddWithValue("@enddate", enddate + " 23:59:59");
                if (!string.IsNullOrEmpty(rkdh))
                {
                    da.SelectCommand.Parameters.AddWithValue("@rkdh", rkdh);
                }
                da.Fill(this.sprktemp_table);
                return this.sprktemp_table;
            }
            catch (Exception )
            {
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Holds the detail lines behind one summary row, filled by GetHZTB.
        /// </summary>
        private DataTable rkhzmx_table = new System.Data.DataTable();
        /// <summary>
        /// Lists the individual spck rows of one item behind a summary line, using the same filters
        /// as the summary. A non-empty rkdh matches by exact receipt number, and otherwise the date
        /// range and optional supplier apply.
        /// </summary>
        public DataTable GetHZTB(int spzl_id, int ghsid, string startdate, string enddate, string rkdh)
        {
            rkhzmx_table.Clear();
            try
            {
                String sqlstring = null;

                if (string.IsNullOrEmpty(rkdh))
                {
                    if (ghsid == 0)
                    {
                        sqlstring = string.Format("SELECT b.CKDateTime as CKDateTime,b.SPSL as SPSL,b.SPJE as [SPJE],b.cbjhj as cbjhj ,b.rkdh as rkdh ,c.GHS as GHS,d.ygmc as ygmc  from spck_table as b left join GHS_Table as c on b.[GHS_id]=c.[id] left join LSH_Table as d on b.[YGH_id]=d.[ind] where b.spzl_id='{0}' and b.CKDateTime between @startdate and @enddate and (b.CKYY=1) ", spzl_id.ToString());
                    }
                    else
                    {
                        sqlstring = string.Format("SELECT b.CKDateTime as CKDateTime,b.SPSL as SPSL,b.SPJE as [SPJE],b.cbjhj as cbjhj ,b.rkdh as rkdh ,c.GHS as GHS,d.ygmc as ygmc  from spck_table as b left join GHS_Table as c on b.[GHS_id]=c.[id] left join LSH_Table as d on b.[YGH_id]=d.[ind] where b.spzl_id='{0}' and b.[GHS_id]='{1}' and b.CKDateTime between @startdate and @enddate and (b.CKYY=1) ", spzl_id.ToString(), ghsid.ToString());
                    }


                }
                else
                {
                    sqlstring = string.Format("SELECT b.CKDateTime as CKDateTime,b.SPSL as SPSL,b.SPJE as [SPJE],b.cbjhj as cbjhj ,b.rkdh as rkdh ,c.GHS as GHS,d.ygmc as ygmc  from spck_table as b left join GHS_Table as c on b.[GHS_id]=c.[id] left join LSH_Table as d on b.[YGH_id]=d.[ind] where b.spzl_id='{0}' and b.rkdh=@rkdh ", spzl_id.ToString());
                }
                SQLiteDataAdapter da = new SQLiteDataAdapter(sqlstring, con);
                if (string.IsNullOrEmpty(rkdh))
                {
                    da.SelectCommand.Parameters.AddWithValue("@startdate", startdate + " 00:00:00");
                    da.SelectCommand.Parameters.AddWithValue("@enddate", enddate + " 23:59:59");
                }
                else
                {
                    da.SelectCommand.Parameters.AddWithValue("@rkdh", rkdh);
                }
                // Fill returns the number of rows added, and zero rows is reported as null, the
                // same value as an error, so callers get null for an empty result too.
                int i= da.Fill(rkhzmx_table);

                if (i!=0)
                {
                    return rkhzmx_table;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception )
            {
                return null;
            }
        }
        #endregion

        #region  配货入库统计

        /// <summary>
        /// Shared by GetSPRKTB, GetSPRKTBTM and GetPRRKMXTB, and public like sprktemp_table.
        /// </summary>
        public System.Data.DataTable sprk_table = new System.Data.DataTable();
        /// <summary>
        /// Lists individual CKYY=1 rows, not grouped, ordered by time and then receipt number. The
        /// filters match GetRKTB(string...): a non-empty rkdh is an exact receipt number, and
        /// otherwise the date range applies with an optional supplier.
        /// </summary>
        public DataTable GetSPRKTB(string startdate, string enddate, int ghsid, string rkdh)
        {
            sprk_table.Clear();

            try
            {
                String sqlstring = null;

                if (string.IsNullOrEmpty(rkdh))
                {
                    if (ghsid == 0)
                    {
                        sqlstring = "SELECT id,spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,bztime,cbjhj,SPSL,SPJE as [SPJE],GHS_id,spkh,spsize,sm, (select GHS from GHS_Table where GHS_Table.id=spck_table.GHS_id) as [GHS]  ,(select ygh from LSH_Table where LSH_Table.ind=spck_table.YGH_id) as [YGH]   from spck_table where CKDateTime between @startdate and @enddate and (CKYY=1)     order by CKDateTime,rkdh ";

                    }
                    else
                    {
                        // This supplier branch does not select YGH. Because Clear keeps columns, a
                        // YGH column left by an earlier fill stays in the table with NULL values.
                        sqlstring = string.Format("SELECT id,spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,bztime,cbjhj,SPSL,SPJE as [SPJE],GHS_id,spkh,spsize,sm, (select GHS from GHS_Table where GHS_Table.id=spck_table.GHS_id) as [GHS]   from spck_table where CKDateTime between @startdate and @enddate and (CKYY=1) and  GHS_id={0}  order by CKDateTime,rkdh ", ghsid);
                    } 
                   
                }
                else
                {
                    // Matching by receipt number ignores the date range, so the start and end
                    // values are not bound here.
                    sqlstring = "SELECT id,spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,bztime,cbjhj,SPSL,SPJE as [SPJE],GHS_id,spkh,spsize,sm, (select GHS from GHS_Table where GHS_Table.id=spck_table.GHS_id) as [GHS]  ,(select ygh from LSH_Table where LSH_Table.ind=spck_table.YGH_id) as [YGH]   from spck_table where rkdh=@rkdh and (CKYY=1)     order by CKDateTime,rkdh ";
                      
                }
                SQLiteDataAdapter da = new SQLiteDataAdapter(sqlstring, con);
                if (string.IsNullOrEmpty(rkdh))
                {
                    da.SelectCommand.Parameters.AddWithValue("@startdate", startdate + " 00:00:00");
                    da.SelectCommand.Parameters.AddWithValue("@enddate", enddate + " 23:59:59");
                }
                else
                {
                    da.SelectCommand.Parameters.AddWithValue("@rkdh", rkdh);
                }
                da.Fill(sprk_table);
                return sprk_table;
            }
            catch (Exception )
            {
                return null;
            }

        }

        /// <summary>
        /// Returns the last listing left in sprk_table by GetSPRKTB or GetSPRKTBTM, without
        /// querying.
        /// </summary>
        public DataTable GetPRRKMXTB()
        {
            try
            {
                return sprk_table;
              
            }
            catch (Exception )
            {
                return null;
            }
        }

        #region 按条码
        /// <summary>
        /// The row-level counterpart of GetRKTBTM. With an empty rkdh it lists rows like GetSPRKTB.
        /// A non-empty rkdh is a search term combined with the date range, and ghsid is ignored.
        /// </summary>
        public DataTable GetSPRKTBTM(string startdate, string enddate, int ghsid, string rkdh)
        {
            sprk_table.Clear();

            try
            {
                String sqlstring = null;

                if (string.IsNullOrEmpty(rkdh))
                {
                    if (ghsid == 0)
                    {
                        sqlstring = "SELECT id,spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,bztime,cbjhj,SPSL,SPJE as [SPJE],GHS_id,spkh,spsize,sm, (select GHS from GHS_Table where GHS_Table.id=spck_table.GHS_id) as [GHS]  ,(select ygh from LSH_Table where LSH_Table.ind=spck_table.YGH_id) as [YGH]   from spck_table where CKDateTime between @startdate and @enddate and (CKYY=1)     order by CKDateTime,rkdh ";

                    }
                    else
                    {
                        sqlstring = string.Format("SELECT id,spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,bztime,cbjhj,SPSL,SPJE as [SPJE],GHS_id,spkh,spsize,sm, (select GHS from GHS_Table where GHS_Table.id=spck_table.GHS_id) as [GHS]   from spck_table where CKDateTime between @startdate and @enddate and (CKYY=1) and  GHS_id={0}  order by CKDateTime,rkdh ", ghsid);
                    }

                }
                else
                {
                    // The columns that also exist in SPZLTOGHS, such as spzl_id and sm, are
                    // qualified with spck_table and aliased so that the result keeps the same
                    // column names as the other branches.
                    sqlstring = "SELECT spck_table.id as [id],spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spck_table.spzl_id as spzl_id,bztime,cbjhj,SPSL,SPJE as [SPJE],spck_table.ghs_id as ghs_id,spkh,spsize,spck_table.sm as sm, (select GHS from GHS_Table where GHS_Table.id=spck_table.GHS_id) as [GHS]  ,(select ygh from LSH_Table where LSH_Table.ind=spck_table.YGH_id) as [YGH]   from spck_table join SPZLTOGHS as c on c.[spzl_id]=spck_table.[spzl_id]  where CKDateTime between @startdate and @enddate and (spkh=@rkdh or sptm=@rkdh or spmc like '%' || @rkdh || '%' or c.sm like '%' || @rkdh || '%') and CKYY=1      order by CKDateTime,rkdh ";
                  
                }
                SQLiteDataAdapter da = new SQLiteDataAdapter(sqlstring, con);
                // The dates are bound unconditionally, because the search branch filters on them
                // as well.
                da.SelectCommand.Parameters.AddWithValue("@startdate", startdate + " 00:00:00");
                da.SelectCommand.Parameters.AddWithValue("@enddate", enddate + " 23:59:59");
                if (!string.IsNullOrEmpty(rkdh))
                {
                    da.SelectCommand.Parameters.AddWithValue("@rkdh", rkdh);
                }
                da.Fill(sprk_table);
                return sprk_table;
            }
            catch (Exception )
            {
                return null;
            }

        }
        #endregion
        
        #endregion
    }
}
