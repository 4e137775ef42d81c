/*
 * Loads product records from a SQLite database into the shared spzl_table, together with stock
 * figures and sales totals for a time window. GetAllSPZL first checks JCZB, clears the table, and
 * picks one of four SQL texts depending on whether a search term is given and whether jy is set.
 * It then binds the time window (and the search term) and fills the table through a
 * SQLiteDataAdapter on con. The same table instance is cleared and returned on every call, so a
 * caller holding an earlier result sees it replaced. On an exception the ent event is set and a
 * message box is shown.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Threading;
namespace TordaVik
{
    public partial class SPZLAndJGClass: IDisposable
    {
        #region//---变量申明---
        /// <summary>
        /// Set in the catch block of GetAllSPZL so a thread waiting on it is released even when the
        /// query throws; it may be left null, which the catch checks for.
        /// </summary>
        public ManualResetEvent ent;
        /// <summary>
        /// Connection the adapter runs on; it starts null and has to be assigned before GetAllSPZL
        /// queries.
        /// </summary>
        public SQLiteConnection con = null;
        //信息存储变量 
        private DataRow SelRowData;
        #endregion
        #region//获取所有商品资料
        /// <summary>
        /// 获取所有商品资料
        /// </summary>
        /// <param name="sptm">商品条码(商品编码)，商品名称，商品货号查询</param>
        /// <param name="startime">开始时间  销售时间范围</param>
        /// <param name="jy">如果是金银查询true 否则false</param>
        /// <returns></returns>
        public DataTable GetAllSPZL(string sptm, string startime, bool jy)
        {
            try
            {
                // Returns before spzl_table is cleared, so when JCZB reports false the previous
                // contents of the table stay in place.
                if (this.JCZB() == false) { return null; }
                //清空所有行
                this.spzl_table.Clear();
                string sqlcom = null;//查询条件
                // Upper bound of every BETWEEN window in the queries is the current local time in
                // yyyy-MM-dd HH:mm:ss form; the lower bound is startime.
                string endtime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                if (jy == false)//如果是非金银
                {
                    if (sptm == null) //如果商品为null
                    {
                        // Unfiltered query. zk is SPDQZKJ/SPLSJ rounded to 2 places, or 0 when
                        // SPLSJ is null or 0 (SPLSJ 100, SPDQZKJ 85 gives 0.85). mll is 1 minus
                        // round(pjjj/SPLSJ, 2): pjjj 60 with SPLSJ 100 gives 0.4. A null or 0 pjjj
                        // falls back to SPLSJ, giving 0, and SPLSJ 0 gives 1. yjlr is kc*SPLSJ
                        // minus kcje. xssl negates the summed SPSL of CKYY 2 or 6 rows in the
                        // window. lr and xse sum xsje-xscb and xsje over CKYY 2, 3, 5, 6, 11 and
                        // 14. All three default to 0.
                        sqlcom = @"SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  @startime and @endtime    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  @startime and @endtime    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  @startime and @endtime      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]   order by SPZLAndSPJG.spdl_id,SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ";
                    }
                    else
                    {
                        // Search variant: a row matches on exact sptm or spkh, or on a substring
                        // of spmc or of the joined SPZLTOGHS sm. Because SPZLTOGHS is left-joined,
                        // a product with several linked rows can appear once per linked row.
                        sqlcom = @"SELECT SPZLAndSPJG.id as id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,SPZLAndSPJG.sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  @startime and @endtime    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  @startime and @endtime    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  @startime and @endtime      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id] left join SPZLTOGHS as c on c.[spzl_id]=SPZLAndSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]   where SPZLAndSPJG.sptm=@sptm or SPZLAndSPJG.spkh=@sptm or  SPZLAndSPJG.spmc like '%' || @sptm || '%' or c.sm like '%' || @sptm || '%'   order by SPZLAndSPJG.spdl_id,SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize";
                    }
                }
                else//如果是金银
                {
                    if (sptm == null) //如果商品为null
                    {
                        // Same columns as the unfiltered query, but only rows whose jy column is 0
                        // are returned.
                        sqlcom = @"SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  @startime and @endtime    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  @startime and @endtime    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  @startime and @endtime      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]  left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]   where  SPZLAndSPJG.jy=0  order by SPZLAndSPJG.spdl_id,SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ";
                    }
                    else
                    {
                        // The OR group of search conditions is parenthesised, so the jy=0
                        // condition applies to every kind of match and not just the last one.
                        sqlcom = @"SELECT SPZLAndSPJG.id as id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLANDSPJG.spkh as spkh,SPZLAndSPJG.sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  @startime and @endtime    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  @startime and @endtime    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  @startime and @endtime      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]  left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  left join SPZLTOGHS as c on c.[spzl_id]=SPZLAndSPJG.[id]   where (SPZLAndSPJG.sptm=@sptm or SPZLAndSPJG.spkh=@sptm or  SPZLAndSPJG.spmc like '%' || @sptm || '%' or c.sm like '%' || @sptm || '%') and SPZLAndSPJG.jy=0   order by SPZLAndSPJG.spdl_id,SPZLANDSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ";
                    }
                }


                SQLiteDataAdapter spzl_Adapter = new SQLiteDataAdapter(sqlcom, con);
                // A null startime is bound as an empty string rather than left unbound, so the
                // BETWEEN windows always have both parameters.
                spzl_Adapter.SelectCommand.Parameters.AddWithValue("@startime", startime ?? "");
                spzl_Adapter.SelectCommand.Parameters.AddWithValue("@endtime", endtime);
                // Only the two search variants reference @sptm, so the parameter is bound just
                // when a search term was passed.
                if (sptm != null)
                {
                    spzl_Adapter.SelectCommand.Parameters.AddWithValue("@sptm", sptm);
                }
                // Fill appends to spzl_table; the Clear at the start is what keeps rows from an
                // earlier call out of this result.
                spzl_Adapter.Fill(spzl_table);
                //如果检索记录不为0
                if (spzl_table.Rows.Count > 0)
                {
                    // An empty result returns null, the same value returned for a failed check or
                    // an exception, so callers cannot tell these cases apart by the return value.
                    return spzl_table;
                }
                else { return null; }
            }
            catch (Exception)
            {
                // The event is set before the modal message box blocks this thread, so a waiting
                // thread is not held until the user closes the box.
                if (ent != null) { ent.Set(); }
                MessageBox.Show("数据库超时!请清理销售数据!", "提示！");
                return null;
            }
        }
        #endregion
    }
}
