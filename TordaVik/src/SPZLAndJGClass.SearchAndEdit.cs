/*
 * Searches products into the shared spzl_table, copies one of its rows to and from an SPRKStruct,
 * and writes product, price and stock-entry rows to SQLite through the shared connection con.
 * GetSPZL_Table refills spzl_table. GetRowSPid, GetSelSPid and GetRowIndex convert between row
 * positions in that table and product ids. GetTempTableRowData must run first for a product id: it
 * fills the struct and keeps the matching row in SelRowData. SetTempTableRowData then edits that
 * row in memory and saves it through SetSPJG_Table, SetSPZLForSPJGid and SetSPZL. Most methods
 * catch their own exceptions and report failure as 0, -1, null or false instead of throwing.
 */
using System;
using System.Data.SQLite;

using System.Data;
using SQL = System.Data.SQLite;
namespace TordaVik
{
    public partial class SPZLAndJGClass:IDisposable
    {

        /// <summary>
        /// Clears spzl_table and refills it with every product matching sptm: an exact match on
        /// sphh, sptm or spkh, or sptm contained in spmc or in the sm text of a joined SPZLTOGHS
        /// row. The kc column is the sum of SPSL over the product's spck_table rows, or null when
        /// it has none. Returns the table, or null when nothing matched or the query failed; when
        /// nothing matched the table is left empty.
        /// </summary>
        public DataTable  GetSPZL_Table(String sptm)
        {
           
            try
            {
            
             
               
               
                    // Clearing first keeps earlier results out, since Fill would otherwise add or
                    // merge the new rows into the old ones; row positions from an earlier search
                    // no longer apply after this.
                    spzl_table.Clear();
               

                
                String sqltxt = null;
                // Because of the left join, a product with several SPZLTOGHS rows that pass the
                // filter appears once per such row, each copy with the same id.
                sqltxt = "select a.id as [id] ,a.spmc as [spmc] ,a.sptm as [sptm],a.[spkh] as spkh,a.[spgg] as spgg,a.[spsize] as spsize, a.SPLSJ as [SPLSJ] ,(select sum(SPSL) from spck_table where spck_table.spzl_id=a.id) as [kc] from SPZLAndSPJG as a left join SPZLTOGHS as c on c.[spzl_id]=a.[id]  where a.sphh=@sptm or a.sptm=@sptm or a.[spkh]=@sptm or a.spmc like '%' || @sptm || '%' or c.sm like '%' || @sptm || '%'";
                SQLiteDataAdapter sqlda = new  SQLiteDataAdapter(sqltxt, con);
                // A null term becomes an empty string. The LIKE tests then become '%%', which
                // matches any non-null spmc or sm, so every product with a spmc is returned along
                // with those matched by the other tests.
                sqlda.SelectCommand.Parameters.AddWithValue("@sptm", sptm ?? string.Empty);
                sqlda.Fill(spzl_table);
                if (spzl_table.Rows.Count > 0)
                {
                    return spzl_table;
                }
                else
                {
                    return null;
                }
                
                
            }
            catch (Exception ex)
            {
               
                    // Any exception gives the same null as an empty result, so callers cannot tell
                    // the two apart.
                    return null ;
            }
        }


        //得到行的SPID
        public int GetRowSPid(int selrow)
        {
            // Maps a row position in spzl_table to that row's product id. Returns 0 when the
            // position is past the end, when the row is deleted or detached, or on any exception.
            // A negative position makes the Rows indexer throw and also ends in 0. So 0 doubles as
            // the not-found value.
            try
            {
                if (spzl_table.Rows.Count <= selrow)
                {
                    return 0;
                }
                // The state check comes before reading id because a deleted row's values cannot be
                // read and the access would throw.
                if (spzl_table.Rows[selrow].RowState == DataRowState.Deleted || spzl_table.Rows[selrow].RowState == DataRowState.Detached)
                {
                    return 0;
                }
                // A NULL or non-numeric id makes Convert.ToInt32 throw, which the catch turns into
                // 0.
                int spid = Convert.ToInt32(spzl_table.Rows[selrow]["id"]);

                return spid;
            }
            catch (Exception ex )
            {
            
                return 0;
            }
        }
        //得到选中行的SPID
        public int GetSelSPid(int selrow)
        {
            // Same lookup as GetRowSPid, step for step: position to product id, and 0 for rows out
            // of range, deleted, detached or failing.
            try
            {
                if (selrow >= spzl_table.Rows.Count)
                {
                    return 0;
                }
                if (spzl_table.Rows[selrow].RowState == DataRowState.Deleted || spzl_table.Rows[selrow].RowState == DataRowState.Detached)
                {
                    return 0;
                }
                int spid = Convert.ToInt32(spzl_table.Rows[selrow]["id"]);

                return spid;
            }
            catch (Exception ex)
            {

                return 0;
            }
        }
        /// <summary>
        /// 根据商品SPID到spzl_table表里面找到SPID行
        /// </summary>
                public int GetRowIndex(int spzl_id)
                {
                    // Reverse of GetRowSPid: scans spzl_table from the top and returns the
                    // position of the first row whose id equals spzl_id, or -1 when none does. An
                    // empty table returns 0, the same value as a hit on the first row. Any
                    // exception also returns 0, for example when the scan reaches a deleted row
                    // whose id cannot be read. Example: ids 7, 9, 9 and spzl_id 9 give 1.
                    try
                    {
                        int index = 0;
                        bool hasFind = false;
                        if (spzl_table.Rows.Count == 0)
                        {
                            return 0;
                        }
                        while (index < spzl_table.Rows.Count && !hasFind)
                        {
                            if (Convert.ToInt32(spzl_table.Rows[index]["id"]) == spzl_id)
                            {
                               
                                hasFind = true;
                            }
                            else
                            {
                                index++;
                            }
                        }
                        if (hasFind)
                        {
                            return index;
                        }
                        else
                        {
                            return -1;
                        }
                    }
                    catch (Exception ex)
                    {
                       
                        return 0;
                    }
                }

                //插入空商品入库
                public int InsternullSPCK(int spzlid, string mc, string tm, int dlid,double spje,int xl_id)
                {
                    // Adds a SPCK_Table row for product spzlid with zero quantity and prices, the
                    // given spje, dlid and xl_id, the fixed CKYY value 12 and the current time.
                    // Then returns the largest id in SPCK_Table. Returns 0 when the insert changes
                    // no row or anything throws.
                    try
                    {
                        string stringcmd = @"INSERT INTO SPCK_Table (spmc,sptm,spdw,spgg,rkdh,CKDateTime,spzl_id,spdl_id,bztime,CKYY,SPLSJ,cbjhj,SPSL,SPJE,GHS_id,YGH_id,rkysw,sm,spqtls_id,rkd_id,xl_id) " +
                            @" VALUES (@spmc,@sptm,@spdw,@spgg,@rkdh,@CKDateTime,@spzl_id,@spdl_id,@bztime,@CKYY,@SPLSJ,@cbjhj,@SPSL,@SPJE,@GHS_id,@YGH_id,@rkysw,@sm,@spqtls_id,@rkd_id,@xl_id)";
                        using (SQLiteCommand comm = new SQLiteCommand(stringcmd,con))
                        {

                            // An empty or null mc or tm is stored as NULL rather than as empty
                            // text.
                            if (!String.IsNullOrEmpty(mc))
                            {
                                comm.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = mc;
                            }
                            else
                            {
                                comm.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = Convert.DBNull;
                            }
                            if (!String.IsNullOrEmpty(tm))
                            {
                                comm.Parameters.Add("@sptm", DbType.String, 50, "sptm").Value = tm;
                            }
                            else
                            {
                                comm.Parameters.Add("@sptm", DbType.String, 50, "sptm").Value = Convert.DBNull;
                            }
                            comm.Parameters.Add("@spdw", DbType.String, 50, "spdw").Value = Convert.DBNull;
                            comm.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = Convert.DBNull;
                            comm.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value =Convert.DBNull;
                            // The current time goes in as a yyyy-MM-dd HH:mm:ss string, so
                            // fractions of a second are dropped.
                            comm.Parameters.Add("@CKDateTime", DbType.DateTime, 4, "CKDateTime").Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            comm.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = spzlid;
                            comm.Parameters.Add("@spdl_id", DbType.Int32, 4, "spdl_id").Value = dlid;
                            comm.Parameters.Add("@bztime", DbType.DateTime, 4, "bztime").Value = Convert.DBNull;
                            comm.Parameters.Add("@CKYY", DbType.Int32, 4, "CKYY").Value = 12;
                            comm.Parameters.Add("@SPLSJ", DbType.Double, 8, "SPLSJ").Value = 0;
                            comm.Parameters.Add("@cbjhj", DbType.Double, 8, "cbjhj").Value = 0;
                            comm.Parameters.Add("@SPSL", DbType.Double, 8, "SPSL").Value = 0;
                            comm.Parameters.Add("@SPJE", DbType.Double, 8, "SPJE").Value = spje;
                            comm.Parameters.Add("@GHS_id", DbType.Int32, 4, "GHS_id").Value = 0;
                            comm.Parameters.Add("@YGH_id", DbType.Int32, 4, "YGH_id").Value = 0;
                            comm.Parameters.Add("@rkysw", DbType.Boolean, 1, "rkysw").Value = false;
                            comm.Parameters.Add("@sm", DbType.String, 500, "sm").Value = Convert.DBNull;
                            comm.Parameters.Add("@spqtls_id", DbType.Int32, 4, "spqtls_id").Value = Convert.DBNull;
                            comm.Parameters.Add("@rkd_id", DbType.Int32, 4, "rkd_id").Value = Convert.DBNull;
                            comm.Parameters.Add("@xl_id", DbType.Int32, 4, "xl_id").Value = xl_id;
                            
                            // No affected row means nothing was inserted; returning here skips the
                            // id lookup below.
                            if (comm.ExecuteNonQuery() == 0)
                            {
                                return 0;
                            }

                          

                        
                        }

                        int id = 0;

                        // max(id) is taken as the new row's id. This holds only while no other
                        // insert into SPCK_Table lands between the two commands.
                        string sqltxt = string.Format("select max(id) as [id] FROM SPCK_Table");
                        using (SQLiteCommand comm = new SQLiteCommand(sqltxt, con))
                        {
                            SQLiteDataReader sqldr = comm.ExecuteReader();

                            // An aggregate query always yields one row, so this branch does not
                            // run after a successful insert. A NULL max would instead make
                            // Convert.ToInt32 throw and end in the catch returning 0.
                            if (!sqldr.HasRows)
                            {
                                sqldr.Close();
                                
                                return 0;
                            }

                            while (sqldr.Read())
                            {



                                id = Convert.ToInt32(sqldr["id"]);

                            }
                            sqldr.Close();

                            return id;

                        }
                    }
                    catch (Exception ex)
                    {
                       
                        return 0;
                    }
                }

                /// <summary>
                /// Resets the caller's struct in place, since it is passed by ref. Strings and
                /// dates become null, numbers 0 and flags false, except abcl, which starts as true.
                /// GetTempTableRowData calls it first so a miss or an early failure never leaves
                /// values from a previous product.
                /// </summary>
                void Inisprkdata(ref SPRKStruct sprkdata)
                {
                    // abcl defaults to true here and also when its column is NULL on load, so both
                    // paths agree.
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
                    sprkdata.cbjhj = 0  ;
                    sprkdata.splsj = 0;
                    sprkdata.spmc = null;
                    sprkdata.sphh = null;
                    sprkdata.spsl = 0;
                    sprkdata.sptm = null;
                    sprkdata.spzl_id = 0;
                    sprkdata.zdlsj = 0;
                    sprkdata.pjjj = 0;
                    sprkdata.spxl = null;
                    sprkdata.xl_id = 0;
                    sprkdata.spkh = null;
                    sprkdata.spsize = null;
                    sprkdata.sppp = null;
                    sprkdata.jj = null;
                }




             /// <summary>
             /// Loads the spzl_table row whose id is spzl_id into sprkdata and keeps it in
             /// SelRowData for a later SetTempTableRowData. Returns false when the table is empty,
             /// the id is absent, the row is deleted or detached, or any column read fails. Some
             /// struct fields come from columns with other names: spdi_id from spdl_id, spdl from
             /// dlmc, spsl from kc, spdqlsj from SPDQZKJ, hyj1 from SPHYJ, SM from sm, spxl from
             /// xlmc. NULL columns become null, 0 or false, except abcl.
             /// </summary>
             public bool GetTempTableRowData(int spzl_id,  ref SPRKStruct sprkdata)
                {
                    try
                    {
                        #region 获得表里面的行

                        int index = 0;
                        bool hasFind = false;
                        Inisprkdata(ref sprkdata);
                        // SelRowData is cleared before the search so a failed lookup cannot leave
                        // the previous product's row selected.
                        SelRowData = null;
                        if (spzl_table.Rows.Count == 0)
                        {
                            return false;
                        }
                        // As in GetRowIndex, the first row with a matching id wins. A deleted row
                        // met during the scan makes the id read throw, and the method returns
                        // false.
                        while (index < spzl_table.Rows.Count && !hasFind)
                        {
                            if (Convert.ToInt32(spzl_table.Rows[index]["id"]) == spzl_id)
                            {
                                SelRowData = spzl_table.Rows[index];
                                hasFind = true;
                            }
                            else
                            {
                                index++;
                            }
                        }
                        if (!hasFind)
                        {
                            // On a miss nothing is loaded and SelRowData stays null, so any later
                            // Set call is ignored.
                            return false;
                        }

                        // SelRowData already refers to this row here, and it stays set even when
                        // this check returns false.
                        if (spzl_table.Rows[index].RowState == DataRowState.Detached || spzl_table.Rows[index].RowState == DataRowState.Deleted)
                        {
                            return false;
                        }
                        DataRow tempdr = spzl_table.Rows[index];
                        #endregion

                        // The row must also carry the columns below (dlmc, kcxx, SPZDLSJ and
                        // others). The search query in this file does not select them. If any one
                        // but bztime is missing, the access throws and the method returns false; a
                        // missing bztime is read as null.
                        sprkdata.spzl_id = Convert.ToInt32(tempdr["id"]);
                        // Each text column maps NULL to null and any other value to its ToString
                        // text.
                        if (Convert.IsDBNull(tempdr["spmc"]))
                        {
                            sprkdata.spmc = null;
                        }
                        else
                        {
                            sprkdata.spmc = tempdr["spmc"].ToString();
                        }
                        
                        if (Convert.IsDBNull(tempdr["sptm"]))
                        {
                            sprkdata.sptm = null;
                        }
                        else
                        {
                            sprkdata.sptm = tempdr["sptm"].ToString();
                        }
                        if (Convert.IsDBNull(tempdr["sphh"]))
                        {
                            sprkdata.sphh = null;
                        }
                        else
                        {
                            sprkdata.sphh = tempdr["sphh"].ToString();
                        }
                        if (Convert.IsDBNull(tempdr["spdw"]))
                        {
                            sprkdata.spdw = null;
                        }
                        else
                        {
                            sprkdata.spdw = tempdr["spdw"].ToString();
                        }
                        if (Convert.IsDBNull(tempdr["spgg"]))
                        {
                            sprkdata.spgg = null;
                        }
                        else
                        {
                            sprkdata.spgg = tempdr["spgg"].ToString();
                        }
                        if (Convert.IsDBNull(tempdr["spdl_id"]))
                        {
                            sprkdata.spdi_id = 0;
                        }
                        else
                        {
                            sprkdata.spdi_id = Convert.ToInt32( tempdr["spdl_id"]);
                        }
                        if (Convert.IsDBNull(tempdr["dlmc"]))
                        {
                            sprkdata.spdl = null;
                        }
                        else
                        {
                            sprkdata.spdl = tempdr["dlmc"].ToString();
                        }
                       
                        if (Convert.IsDBNull(tempdr["abcl"]))
                        {
                            sprkdata.abcl =true;
                        }
                        else
                        {
                            sprkdata.abcl = Convert.ToBoolean(tempdr["abcl"]);
                        }
                        if (!tempdr.Table.Columns.Contains("bztime") || Convert.IsDBNull(tempdr["bztime"]))
                        {
                            sprkdata.bztime = null;
                        }
                        else
                        {
                            // Dates are kept as yyyy-MM-dd strings, so the time of day in bztime,
                            // DJTime and SPJGRQ does not reach the struct.
                            sprkdata.bztime =Convert.ToDateTime( tempdr["bztime"]).ToString("yyyy-MM-dd");
                        }
                        if (Convert.IsDBNull(tempdr["spjg_id"]))
                        {
                            sprkdata.spjg_id = 0;
                        }
                        else
                        {
                            sprkdata.spjg_id = Convert.ToInt32(tempdr["spjg_id"]);
                        }
                        
                        if (Convert.IsDBNull(tempdr["kcxx"]))
                        {
                            sprkdata.kcxx = 0;
                        }
                        else
                        {
                            sprkdata.kcxx = Convert.ToDouble(tempdr["kcxx"]);
                        }
                        if (Convert.IsDBNull(tempdr["DJTime"]))
                        {
                            sprkdata.DJTime = null;
                        }
                        else
                        {
                            sprkdata.DJTime = Convert.ToDateTime(tempdr["DJTime"]).ToString("yyyy-MM-dd");
                        }
                        if (Convert.IsDBNull(tempdr["pjjj"]))
                        {
                            sprkdata.pjjj = 0;
                        }
                        else
                        {
                            sprkdata.pjjj = Convert.ToDouble(tempdr["pjjj"]);
                        }
                        // spsl comes from kc, the stock total summed by the search query, not from
                        // a stored quantity column.
                        if (Convert.IsDBNull(tempdr["kc"]))
                        {
                            sprkdata.spsl = 0;
                        }
                        else
                        {
                            sprkdata.spsl = Convert.ToDouble(tempdr["kc"]);
                        }
                        if (Convert.IsDBNull(tempdr["SPLSJ"]))
                        {
                            sprkdata.splsj = 0;
                        }
                        else
                        {
                            sprkdata.splsj = Convert.ToDouble(tempdr["SPLSJ"]);
                        }
                        if (Convert.IsDBNull(tempdr["SPZDLSJ"]))
                        {
                            sprkdata.zdlsj = 0;
                        }
                        else
                        {
                            sprkdata.zdlsj = Convert.ToDouble(tempdr["SPZDLSJ"]);
                        }
                        if (Convert.IsDBNull(tempdr["SPDQZKJ"]))
                        {
                            sprkdata.spdqlsj = 0;
                        }
                        else
                        {
                            sprkdata.spdqlsj = Convert.ToDouble(tempdr["SPDQZKJ"]);
                        }
                        if (Convert.IsDBNull(tempdr["SPHYJ"]))
                        {
                            sprkdata.hyj1 = 0;
                        }
                        else
                        {
                            sprkdata.hyj1 = Convert.ToDouble(tempdr["SPHYJ"]);
                        }
                        if (Convert.IsDBNull(tempdr["SPZPSM"]))
                        {
                            sprkdata.SPZPSM = null;
                        }
                        else
                        {
                            sprkdata.SPZPSM = Convert.ToString(tempdr["SPZPSM"]);
                        }
                        if (Convert.IsDBNull(tempdr["jf"]))
                        {
                            sprkdata.jf = false;
                        }
                        else
                        {
                            sprkdata.jf = Convert.ToBoolean(tempdr["jf"]);
                        }
                        if (Convert.IsDBNull(tempdr["SPJGRQ"]))
                        {
                            sprkdata.SPJGRQ = null;
                        }
                        else
                        {
                            sprkdata.SPJGRQ = Convert.ToDateTime(tempdr["SPJGRQ"]).ToString("yyyy-MM-dd");
                        }
                        if (Convert.IsDBNull(tempdr["sm"]))
                        {
                            sprkdata.SM = null;
                        }
                        else
                        {
                            sprkdata.SM = tempdr["sm"].ToString() ;
                        }
                        if (Convert.IsDBNull(tempdr["tj"]))
                        {
                            sprkdata.tj = false;
                        }
                        else
                        {
                            sprkdata.tj = Convert.ToBoolean(tempdr["tj"]);
                        }
                        if (Convert.IsDBNull(tempdr["xl_id"]))
                        {
                            sprkdata.xl_id = 0;
                        }
                        else
                        {
                            sprkdata.xl_id = Convert.ToInt32(tempdr["xl_id"]);
                        }
                        if (Convert.IsDBNull(tempdr["xlmc"]))
                        {
                            sprkdata.spxl = null;
                        }
                        else
                        {
                            sprkdata.spxl = tempdr["xlmc"].ToString();
                        }
                        

                        // Reaching here means every column above was read without error.
                        return true;
                    }
                    catch (Exception ex)
                    {
                       
                        // Because sprkdata is passed by ref, a throw partway through leaves the
                        // fields read so far in place and the rest at the values Inisprkdata set,
                        // while false is returned.
                        return false;
                    }
                }
                //设置临时表数据
                public bool SetTempTableRowData(SPRKStruct sprkdata, bool changzl, bool changjg)
                {
                    // Writes sprkdata into SelRowData and then to the database. It acts only when
                    // SelRowData is set and its id equals sprkdata.spzl_id; otherwise it changes
                    // nothing and still returns true. changzl covers spmc, sptm, sphh, spdw, spgg,
                    // spdl_id, dlmc, abcl, sm, xl_id and xlmc. changjg covers the prices and the
                    // derived yjlr and mll. pjjj is written whatever the flags. Returns false when
                    // a non-tj price write fails or anything throws. In-memory row edits made
                    // before that point stay in place.
                    try
                    {
                        // Stops one product's data from going into another product's row when Get
                        // and Set were called with different ids.
                        if (SelRowData != null && Convert.ToInt32(SelRowData["id"]) == sprkdata.spzl_id)
                        {

                            #region 更改行
                            if (changzl)
                            {
                                if (sprkdata.spmc == null)
                                {
                                    SelRowData["spmc"] = DBNull.Value;
                                }
                                else
                                {
                                    SelRowData["spmc"] = sprkdata.spmc;
                                }

                                if (sprkdata.sptm == null)
                                {
                                    SelRowData["sptm"] = DBNull.Value;
                                }
                                else
                                {
                                    SelRowData["sptm"] = sprkdata.sptm;
                                }

                                if (sprkdata.sphh == null)
                                {
                                    SelRowData["sphh"] = DBNull.Value;
                                }
                                else
                                {
                                    SelRowData["sphh"] = sprkdata.sphh;
                                }

                                if (sprkdata.spdw == null)
                                {
                                    SelRowData["spdw"] = DBNull.Value;
                                }
                                else
                                {
                                    SelRowData["spdw"] = sprkdata.spdw;
                                }
                                if (sprkdata.spgg == null)
                                {
                                    SelRowData["spgg"] = DBNull.Value;
                                }
                                else
                                {
                                    SelRowData["spgg"] = sprkdata.spgg;
                                }
                                if (sprkdata.spdi_id == 0)
                                {
                                    SelRowData["spdl_id"] = 0;
                                }
                                else
                                {
                                    SelRowData["spdl_id"] = sprkdata.spdi_id;
                                }
                                // A zero spdi_id also clears dlmc, and below a zero xl_id clears
                                // xlmc, so the text column never outlives its id.
                                if (sprkdata.spdi_id == 0)
                                {
                                    SelRowData["dlmc"] = null;
                                }
                                else
                                {
                                    SelRowData["dlmc"] = sprkdata.spdl;
                                }
                               
                                // abcl is written unconditionally under changzl because the
                                // struct's bool cannot be null.
                                SelRowData["abcl"] = sprkdata.abcl;
                                if (sprkdata.SM == null)
                                {
                                    SelRowData["sm"] = DBNull.Value;
                                }
                                else
                                {
                                    SelRowData["sm"] = sprkdata.SM;
                                }
                                if (sprkdata.xl_id == 0)
                                {
                                    SelRowData["xl_id"] = 0;
                                }
                                else
                                {
                                    SelRowData["xl_id"] = sprkdata.xl_id;
                                }

                                if (sprkdata.xl_id == 0)
                                {
                                    SelRowData["xlmc"] = null;
                                }
                                else
                                {
                                    SelRowData["xlmc"] = sprkdata.spxl;
                                }
                               

                            }

                            // pjjj is stored as 0 when either it or spsl is 0; for example, pjjj 5
                            // with spsl 0 stores 0. The profit values below still use
                            // sprkdata.pjjj, not this stored value.
                            if (sprkdata.pjjj == 0 || sprkdata.spsl == 0)
                            {
                                SelRowData["pjjj"] = 0;
                            }
                            else
                            {
                                SelRowData["pjjj"] = sprkdata.pjjj;
                            }

                            if (changjg)
                            {

                                if (sprkdata.splsj == 0)
                                {
                                    SelRowData["SPLSJ"] = 0;
                                }
                                else
                                {
                                    SelRowData["SPLSJ"] = sprkdata.splsj;
                                }
                                if (sprkdata.zdlsj == 0)
                                {
                                    SelRowData["SPZDLSJ"] = 0;
                                }
                                else
                                {
                                    SelRowData["SPZDLSJ"] = sprkdata.zdlsj;
                                }
                                if (sprkdata.hyj1 == 0)
                                {
                                    SelRowData["SPHYJ"] = 0;
                                }
                                else
                                {
                                    SelRowData["SPHYJ"] = sprkdata.hyj1;
                                }

                                SelRowData["jf"] = sprkdata.jf;
                                SelRowData["SPZPSM"] = sprkdata.SPZPSM;
                                double spsl = 0;
                                // kc is read back from the row as text. A NULL or unparsable stock
                                // value counts as 0, which makes yjlr 0.
                                double.TryParse(SelRowData["kc"].ToString(), out spsl);
                                // Example: splsj 12, pjjj 8 and kc 10 give yjlr (12 - 8) * 10 =
                                // 40. The next step gives mll (12 - 8) / 12 = 0.33 after rounding
                                // to two places.
                                SelRowData["yjlr"] = Math.Round((sprkdata.splsj - sprkdata.pjjj) * spsl, 2);
                                // With doubles a zero splsj would give infinity or NaN rather than
                                // an error, so mll is set to NULL instead.
                                if (sprkdata.splsj != 0)
                                {
                                    SelRowData["mll"] = Math.Round((sprkdata.splsj - sprkdata.pjjj) / sprkdata.splsj, 2);
                                }
                                else
                                {
                                    SelRowData["mll"] = Convert.DBNull;
                                }


                                // The row gets the full timestamp, while GetTempTableRowData reads
                                // SPJGRQ back as the date alone.
                                SelRowData["SPJGRQ"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                                SelRowData["tj"] = sprkdata.tj;
                                // When tj is set, the existing price row is updated and a 0 result
                                // is ignored. Otherwise a new price row is inserted, and its
                                // failure returns before any id is linked. The row edits above
                                // stay in SelRowData either way.
                                if (SetSPJG_Table(sprkdata) == 0 && !sprkdata.tj)
                                {
                                    return false;
                                }



                                // For a new price row, the id returned by GetNewSPJGid goes into
                                // sprkdata, into SPZL_Table through SetSPZLForSPJGid, and into the
                                // row.
                                if (!sprkdata.tj)
                                {
                                    sprkdata.spjg_id = GetNewSPJGid();
                                    SetSPZLForSPJGid(sprkdata.spzl_id, sprkdata.spjg_id);
                                    SelRowData["spjg_id"] = sprkdata.spjg_id;
                                }


                            }

                            // SetSPZL's update also writes spjg_id from sprkdata, which by now
                            // holds the new price id when one was created. When only changzl is
                            // set, it rewrites the id the struct was loaded with. Its result is
                            // not checked, so a failed product save still ends in true.
                            if (changzl)
                            {
                                SetSPZL(sprkdata);

                            }
                            #endregion

                        }
                        return true;
                    }
                    catch (Exception ex)
                    {
                       
                        return false;
                    }
                }


                /// <summary>
                /// Points SPZL_Table row spzlid at price row spjgid. A zero in either id returns 0
                /// without touching the database. Otherwise it returns the number of rows updated,
                /// which is 0 when no row has that id or on any exception.
                /// </summary>
                public int SetSPZLForSPJGid(int spzlid, int spjgid)
                {
                     SQLiteCommand Comm = null;
                     if (spzlid == 0 || spjgid == 0)
                     {
                         return 0;
                     }
                     try
                     {
                         Comm = new SQLiteCommand("update SPZL_Table set  spjg_id=@spjg_id where id=@id ", con);


                         Comm.Parameters.Add("@spjg_id", DbType.Int32, 4, "spjg_id").Value = spjgid;
                         Comm.Parameters.Add("@id", DbType.Int32, 4, "id").Value = spzlid;

                        

                         using (Comm)
                         {
                             return Comm.ExecuteNonQuery();
                         }
                     }
                     catch (Exception ex)
                     {
                        
                         return 0;
                     }

                }
                /// <summary>
                /// Saves sprkdata's product fields to SPZL_Table. A nonzero spzl_id updates that
                /// row; a zero one inserts a new row with DJTime set to now. Returns the number of
                /// rows affected, or 0 on any exception. The insert path does not report the new
                /// id; GetNewSPZLid returns the largest id in the table.
                /// </summary>
                private int SetSPZL(SPRKStruct sprkdata)
                {
                    SQLiteCommand Comm = null;
                    if (sprkdata.spzl_id != 0)
                    {
                        Comm = new SQLiteCommand("update SPZL_Table set  spmc=@spmc,sptm=@sptm,sphh=@sphh,spgg=@spgg,spdw=@spdw,abcl=@abcl,spdl_id=@spdl_id,sm=@sm,xl_id=@xl_id " +
                            " ,spjg_id=@spjg_id where id=@id ", con);

                    }
                    else
                    {
                        Comm = new SQLiteCommand("INSERT INTO SPZL_Table (spmc,sptm,sphh, spgg,spdw,abcl,spdl_id, spjg_id,DJTime,sm,xl_id) "
                            + "VALUES (@spmc,@sptm,@sphh, @spgg,@spdw,@abcl,@spdl_id,@spjg_id,@DJTime,@sm,@xl_id)", con);

                    }

                    try
                    {
                       

                        // Null strings become NULL, but empty strings are stored as empty text,
                        // unlike InsternullSPCK, which turns empty text into NULL too.
                        if (sprkdata.spmc != null)
                        {
                            Comm.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = sprkdata.spmc;
                        }
                        else
                        {
                            Comm.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = Convert.DBNull;
                        }

                        if (sprkdata.sptm != null)
                        {
                            Comm.Parameters.Add("@sptm", DbType.String, 50, "sptm").Value = sprkdata.sptm;
                        }
                        else
                        {
                            Comm.Parameters.Add("@sptm", DbType.String, 50, "sptm").Value = Convert.DBNull;
                        }

                        if (sprkdata.sphh != null)
                        {
                            Comm.Parameters.Add("@sphh", DbType.String, 50, "sphh").Value = sprkdata.sphh;
                        }
                        else
                        {
                            Comm.Parameters.Add("@sphh", DbType.String, 50, "sphh").Value = Convert.DBNull;
                        }



                        if (sprkdata.spgg != null)
                        {
                            Comm.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = sprkdata.spgg;
                        }
                        else
                        {
                            Comm.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = Convert.DBNull;
                        }

                        if (sprkdata.spdw != null)
                        {
                            Comm.Parameters.Add("@spdw", DbType.String, 50, "spdw").Value = sprkdata.spdw;
                        }
                        else
                        {
                            Comm.Parameters.Add("@spdw", DbType.String, 50, "spdw").Value = Convert.DBNull;
                        }
                       
                        Comm.Parameters.Add("@abcl", DbType.Boolean, 1, "abcl").Value = sprkdata.abcl;
                        // Zero ids are written as 0, not NULL, so both branches store the same
                        // value; the same holds for spjg_id and xl_id below.
                        if (sprkdata.spdi_id != 0)
                        {
                            Comm.Parameters.Add("@spdl_id", DbType.Int32, 4, "spdl_id").Value = sprkdata.spdi_id;
                        }
                        else
                        {
                            Comm.Parameters.Add("@spdl_id", DbType.Int32, 4, "spdl_id").Value = 0;
                        }

                        if (sprkdata.spjg_id != 0)
                        {
                            Comm.Parameters.Add("@spjg_id", DbType.Int32, 4, "spjg_id").Value = sprkdata.spjg_id;
                        }
                        else
                        {
                            Comm.Parameters.Add("@spjg_id", DbType.Int32, 4, "spjg_id").Value = 0;
                        }
                        

                         if (sprkdata.SM != null)
                        {
                            Comm.Parameters.Add("@sm", DbType.String, 500, "sm").Value = sprkdata.SM;
                        }
                        else
                        {
                            Comm.Parameters.Add("@sm", DbType.String, 500, "sm").Value = Convert.DBNull;
                        }
                         if (sprkdata.xl_id != 0)
                         {
                             Comm.Parameters.Add("@xl_id", DbType.Int32, 4, "xl_id").Value = sprkdata.xl_id;
                         }
                         else
                         {
                             Comm.Parameters.Add("@xl_id", DbType.Int32, 4, "xl_id").Value = 0;
                         }
                         // Both statements get the full parameter set: DJTime is named only by the
                         // insert, and id only by the update.
                         Comm.Parameters.Add("@DJTime", DbType.DateTime, 4, "DJTime").Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                        Comm.Parameters.Add("@id", DbType.Int32, 4, "id").Value = sprkdata.spzl_id;

                        return Comm.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                       
                        return 0;
                    }
                }

                /// <summary>
                /// Returns the largest id in SPZL_Table, or 0 on failure. On an empty table max(id)
                /// is NULL and Convert.ToInt32 throws on it, so the catch returns 0; 0 therefore
                /// also means the table is empty.
                /// </summary>
                public int GetNewSPZLid()
                {
                    int Thespid = 0;
                    String sqltxt = "select max(id) as [id] FROM SPZL_Table";
                    using (SQLiteCommand comm = new SQLiteCommand(sqltxt))
                    
                    {

                        try
                        {
                            comm.Connection = con;
                            comm.CommandType = CommandType.Text;
                            using (SQLiteDataReader sqldr = comm.ExecuteReader())
                            {


                            if (!sqldr.HasRows)
                            {
                                sqldr.Close(); 
                                
                                return 0;
                            }

                            if (sqldr.Read())
                            {
                                Thespid = Convert.ToInt32(sqldr["id"]);


                            }
                            sqldr.Close(); 


                            return Thespid;
                            }

                        }
                        catch (Exception ex)
                        {
                           
                            return 0;
                        }
                    }
                   

                }


                /// <summary>
                /// Writes sprkdata's price fields to SPJG_Table. With tj false it inserts a new row
                /// tied to spzl_id. With tj true it updates the row whose id is spjg_id and leaves
                /// that row's SPDQZKJ unchanged. Returns the rows affected, or 0 on any exception.
                /// </summary>
                public int SetSPJG_Table
                     (
                        SPRKStruct sprkdata
                    )
                {
                    SQLiteCommand Comm = null;
                    if (!sprkdata.tj)
                    {
                        Comm = new SQLiteCommand("INSERT INTO SPJG_Table (SPLSJ,HYJ,SPDQZKJ,SPZDLSJ,SPJGRQ,SPZPSM,jf,spzl_id,tj) "
                            + "VALUES (@SPLSJ,@HYJ,@SPDQZKJ,@SPZDLSJ,@SPJGRQ,@SPZPSM,@jf,@spzl_id,@tj)", con);
                    }
                    else
                    {
                        Comm = new SQLiteCommand("update SPJG_Table set  SPLSJ=@SPLSJ,HYJ=@HYJ,SPZDLSJ=@SPZDLSJ,SPJGRQ=@SPJGRQ,tj=@tj,jf=@jf,SPZPSM=@SPZPSM  where id=@id ", con);


                    }
                    try
                    {
                        


                        // splsj is written as given, even 0, and is the fallback for the three
                        // prices below. Example: splsj 20, zdlsj 0, spdqlsj 0 and hyj1 18 store
                        // SPZDLSJ 20, SPDQZKJ 20 and HYJ 18.
                        Comm.Parameters.Add("@SPLSJ", DbType.Double, 8, "SPLSJ").Value = sprkdata.splsj;

                        if (sprkdata.zdlsj != 0)
                        {
                            Comm.Parameters.Add("@SPZDLSJ", DbType.Double, 8, "SPZDLSJ").Value = sprkdata.zdlsj;
                        }
                        else
                        {
                            Comm.Parameters.Add("@SPZDLSJ", DbType.Double, 8, "SPZDLSJ").Value = sprkdata.splsj;
                        }

                        if (sprkdata.spdqlsj != 0)
                        {
                            Comm.Parameters.Add("@SPDQZKJ", DbType.Double, 8, "SPDQZKJ").Value = sprkdata.spdqlsj;
                        }
                        else
                        {
                            Comm.Parameters.Add("@SPDQZKJ", DbType.Double, 8, "SPDQZKJ").Value = sprkdata.splsj;
                        }

                        if (sprkdata.hyj1 != 0)
                        {
                            Comm.Parameters.Add("@HYJ", DbType.Double, 8, "HYJ").Value = sprkdata.hyj1;
                        }
                        else
                        {
                            Comm.Parameters.Add("@HYJ", DbType.Double, 8, "HYJ").Value = sprkdata.splsj;
                        }
                        // The price date is always the current time, whatever SPJGRQ the struct
                        // carries.
                        Comm.Parameters.Add("@SPJGRQ", DbType.DateTime, 4, "SPJGRQ").Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                       
                        if (sprkdata.SPZPSM != null)
                        {
                            Comm.Parameters.Add("@SPZPSM", DbType.String, 50, "SPZPSM").Value = sprkdata.SPZPSM;
                        }
                        else
                        {
                            Comm.Parameters.Add("@SPZPSM", DbType.String, 50, "SPZPSM").Value = Convert.DBNull;
                        }
                        Comm.Parameters.Add("@jf", DbType.Boolean, 1, "jf").Value = sprkdata.jf;

                        Comm.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = sprkdata.spzl_id;
                        Comm.Parameters.Add("@tj", DbType.Boolean, 1, "tj").Value = sprkdata.tj;
                        // Both statements receive every parameter: id matters only to the update,
                        // and spzl_id and SPDQZKJ only to the insert.
                        Comm.Parameters.Add("@id", DbType.Int32, 4, "id").Value = sprkdata.spjg_id;




                        return Comm.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                       
                        return 0;
                    }
                }
    }
}
