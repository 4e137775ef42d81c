/*
 * Builds one SQLite query listing product rows with prices, a discount ratio and margin ratio,
 * stock quantity and value, and quantity, revenue and profit summed from spck_table between a
 * start time and now. GetAllSPZLForDLid picks one of thirty query texts: jy decides whether only
 * rows with jy=0 stay, dl_id and xl_id narrow by spdl_id, by xl_id or not at all, and czff adds an
 * optional sales or stock filter. An IsSYB check can then swap in a fixed text. Rows land in the
 * shared spzl_table field through con, and callers get that same table object or null.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace TordaVik
{
    /// <summary>
    /// 商品价格类
    /// </summary>
    public partial class SPZLAndJGClass : IDisposable
    {
        #region Method
        #region 查询操作
        #region
        /// <summary>
        /// 得到全部商品数据表格,并存在spzl_table中
        /// </summary>

        public DataTable GetAllSPZLForDLid(int dl_id, int czff, string startime, int xl_id, bool jy)
        {

            // All thirty texts share one column list and the same three correlated subqueries;
            // they differ only in the WHERE clause and the sort key. A change to a computed column
            // therefore has to be repeated in every text, including the fixed one under the IsSYB
            // check, or spzl_table, which keeps its columns between calls, would mix column sets
            // from different branches. The method hands back spzl_table itself rather than a copy,
            // so a table kept by a caller is emptied and refilled by the next call.
            try
            {

                // Clear drops the previous call's rows but keeps the columns, so Fill appends into
                // a schema that already matches; the reset has to come first or rows from an
                // earlier category or filter would stay mixed into the new result.
                spzl_table.Clear();
                // Doubling each single quote keeps startime inside the quoted '{0}' literal of the
                // three between clauses, so a value holding O'B becomes O''B and is read back as
                // O'B. Only startime needs this; the end of the window and the ids come from
                // DateTime.Now and int.ToString, which produce no quotes.
                if (startime != null)
                    startime = startime.Replace("'", "''");
                // str stays null when czff is outside 0 to 4, because every branch assigns it only
                // inside one of the five czff tests; in that case only the IsSYB check further
                // down can still fill it.
                string str = null;
                // With jy false every product row is eligible; with jy true the second half runs,
                // whose texts add jy=0 to each WHERE clause so rows with any other jy value are
                // left out. For the same dl_id, xl_id and czff the two halves are otherwise the
                // same text.
                if (!jy)
                {
                    #region 不筛选简易商品
                    #region<筛选大类>
                    // A nonzero dl_id narrows the list to one spdl_id or, through the nested test,
                    // one xl_id; dl_id 0 lists every category and xl_id is then never looked at,
                    // so dl_id 0 with xl_id 7 still returns all categories.
                    if (dl_id != 0)
                    {

                        #region<筛选小类>
                        // xl_id 0 means filter by spdl_id = dl_id. Any other xl_id takes the else
                        // branch, which filters by xl_id alone without checking spdl_id, so for
                        // dl_id 3 and xl_id 12 the rows are those with xl_id 12 whatever their
                        // spdl_id.
                        if (xl_id == 0)
                        {
                            #region <筛选滞销类型>
                            // czff selects the extra filter: 0 adds none, 1 keeps rows with xssl
                            // above zero, 2 rows with xssl equal to zero, 3 rows with kc above
                            // zero, 4 rows with kc zero, negative or null. The five tests are
                            // separate ifs rather than else-ifs, but the values exclude each
                            // other, so at most one of them assigns str.
                            if (czff == 0)
                            {
                                // {0} and {1} bound the sales window and {2} is dl_id. zk is
                                // round(SPDQZKJ/SPLSJ, 2): SPDQZKJ 80 over SPLSJ 100 gives 0.8.
                                // mll is 1 minus round(pjjj/SPLSJ, 2): pjjj 60 with SPLSJ 100
                                // gives 1 - 0.6 = 0.4. yjlr is round(kc*SPLSJ - kcje, 2): kc 10,
                                // SPLSJ 25 and kcje 180 give 250 - 180 = 70. kc is rounded to four
                                // places and kcje to two; with no KCVIEW row both are null and so
                                // is yjlr.
                                str = string.Format("SELECT SPZLANDSPJG.id as id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where SPZLAndSPJG.spdl_id={2}  order by SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dl_id.ToString());
                            }

                            // czff 1 keeps products with a positive sales quantity in the window;
                            // the test xssl>0 rejects the 0.0 that ifnull supplies when a product
                            // has no matching spck_table rows.
                            if (czff == 1)
                            {
                                // xssl is the negated, four-place rounded sum of SPSL over this
                                // product's spck_table rows with CKYY 2 or 6 and CKDateTime
                                // between the two bounds, both ends included. Two rows with SPSL
                                // -3 and -2 give sum -5 and xssl 5. With no matching rows the sum
                                // is null, the negation stays null and ifnull turns it into 0.0.
                                str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where SPZLAndSPJG.spdl_id={2} and [xssl]>0 and [xssl] notnull  order by SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dl_id.ToString());
                            }
                            // czff 2 keeps rows whose xssl is exactly zero. That covers products
                            // with no matching spck_table rows, through the ifnull default, and
                            // products whose SPSL values in the window cancel out, such as -3 and
                            // 3.
                            if (czff == 2)
                            {
                                // lr sums xsje - xscb and xse sums xsje over this product's rows
                                // with CKYY 2, 6, 11, 3, 5 or 14 in the same window, a wider code
                                // set than the 2 or 6 used for xssl, so xse and lr can be nonzero
                                // while xssl is 0. Rows with xsje 100, xscb 60 and xsje 50, xscb
                                // 40 give xse 150 and lr 50; no rows give 0.0 for both.
                                str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where SPZLAndSPJG.spdl_id={2} and [xssl]=0 and [xssl] notnull  order by SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dl_id.ToString());
                            }
                            // czff 3 keeps products whose kc is above zero; a product without a
                            // row in KCVIEW has a null kc and is dropped, because a comparison
                            // with null is not true.
                            if (czff == 3)
                            {
                                // KCVIEW is joined on spzl_id = id and supplies kc and kcje;
                                // KHKCVIEW is joined on spkh and supplies khkc, so all rows
                                // sharing one spkh show the same khkc. Both are left joins, so a
                                // product with no matching view row still appears, with nulls in
                                // those columns.
                                str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where SPZLAndSPJG.spdl_id={2} and KCVIEW.[kc]>0 and KCVIEW.[kc] notnull  order by SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dl_id.ToString());
                            }
                            // czff 4 is the complement of czff 3: kc at or below zero, or null.
                            // The parentheses matter because the clause is joined to the spdl_id
                            // test with and; without them the or would bind last and pull in
                            // null-stock rows from every category.
                            if (czff == 4)
                            {
                                // Rows come back ordered by spkh, then spgg, then spsize; spdl_id
                                // is left out of the sort because this branch already fixes it to
                                // dl_id.
                                str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where SPZLAndSPJG.spdl_id={2} and (KCVIEW.[kc]<=0 or KCVIEW.[kc] isnull)  order by SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dl_id.ToString());
                            }
                            #endregion
                        }
                        #endregion

                        #region<不筛选小类>
                        else
                        {
                            #region <筛选滞销类型>
                            // Same five czff filters as the spdl_id branch, but every text here
                            // matches on xl_id = {2}, and {2} is filled from xl_id, not dl_id.
                            if (czff == 0)
                            {
                                // With czff 0 the only condition is the xl_id match, so every row
                                // of that xl_id is listed, sold or not, stocked or not, with xssl,
                                // lr and xse at 0.0 for those without matching spck_table rows.
                                str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where SPZLAndSPJG.xl_id={2}  order by SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), xl_id.ToString());
                            }
                            // czff 1 under an xl_id: for xl_id 12, a product of that xl_id whose
                            // xssl comes to 5 is kept and one at 0.0 is dropped.
                            if (czff == 1)
                            {
                                // A product belongs to this result by its own xl_id only; its
                                // spdl_id is read into the row but plays no part in the match.
                                str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where SPZLAndSPJG.xl_id={2} and [xssl]>0 and [xssl] notnull  order by SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), xl_id.ToString());
                            }
                            // czff 2 under an xl_id keeps the rows whose xssl is 0.0, for example
                            // a product with no CKYY 2 or 6 rows since startime, even when its lr
                            // or xse are nonzero from the other CKYY codes.
                            if (czff == 2)
                            {
                                // With xl_id 12 and czff 2, a product of xl_id 12 whose window
                                // holds rows with SPSL -2 and 2 nets to xssl 0 and is listed next
                                // to products with no rows at all.
                                str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where SPZLAndSPJG.xl_id={2} and [xssl]=0 and [xssl] notnull  order by SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), xl_id.ToString());
                            }
                            // The stock filters look only at the stock view and not at the date
                            // window, so czff 3 and 4 return the same rows for any startime; only
                            // the xssl, lr and xse values shown change.
                            if (czff == 3)
                            {
                                // kc comes from KCVIEW; a product with kc 3.5 passes, one with kc
                                // 0 or no KCVIEW row does not.
                                str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where SPZLAndSPJG.xl_id={2} and KCVIEW.[kc]>0 and KCVIEW.[kc] notnull  order by SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), xl_id.ToString());
                            }
                            // czff 4 under an xl_id: the kc test is parenthesized because it is
                            // joined to the xl_id test with and.
                            if (czff == 4)
                            {
                                // Together with the czff 3 text, this one places every row of the
                                // xl_id in exactly one of the two lists, since kc above zero and
                                // kc at most zero or null cover every value.
                                str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where SPZLAndSPJG.xl_id={2} and (KCVIEW.[kc]<=0 or KCVIEW.[kc] isnull)  order by SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), xl_id.ToString());
                            }
                            #endregion
                        }
                        #endregion


                    }
                    #endregion

                    #region<不筛选大类>
                    else

                    {
                        #region <筛选滞销类型>
                        // dl_id 0: no category condition, and the sort starts with spdl_id so rows
                        // of one category stay together before spkh, spgg and spsize order them.
                        if (czff == 0)
                        {
                            // czff 0 with no category has no WHERE clause at all, so every product
                            // row is returned; this format call passes only the two time bounds
                            // because the text has no {2}.
                            str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]   order by SPZLAndSPJG.spdl_id,SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        }
                        // czff 1 across all categories keeps every product with xssl above zero.
                        if (czff == 1)
                        {
                            // Sorted by spdl_id first, then spkh, spgg and spsize, like every text
                            // without a category filter.
                            str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where  [xssl]>0 and [xssl] notnull  order by SPZLAndSPJG.spdl_id,SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dl_id.ToString());
                        }
                        // czff 2 across all categories: a product whose only spck_table rows in
                        // the window have CKYY 11 gets xssl 0.0 and is kept, while its xse and lr
                        // still count those rows.
                        if (czff == 2)
                        {
                            // xssl = 0 here catches every product without net CKYY 2 or 6 quantity
                            // in the window, in every category at once.
                            str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where  [xssl]=0 and [xssl] notnull  order by SPZLAndSPJG.spdl_id,SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dl_id.ToString());
                        }
                        // czff 3 across all categories names KCVIEW.[kc] directly in the
                        // condition.
                        if (czff == 3)
                        {
                            // A product with kc 0.5 is kept; a row whose KCVIEW entry is missing
                            // has null kc and is dropped.
                            str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where  KCVIEW.[kc]>0 and KCVIEW.[kc] notnull   order by SPZLAndSPJG.spdl_id,SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dl_id.ToString());
                        }
                        // czff 4 without a category needs no parentheses because the kc test is
                        // the whole WHERE clause; the jy=0 version of this text adds them once
                        // jy=0 joins in.
                        if (czff == 4)
                        {
                            // The or clause stands alone here; adding another and-condition would
                            // need parentheses around it, as the jy=0 version of this text has.
                            str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where  KCVIEW.[kc]<=0 or KCVIEW.[kc] isnull  order by SPZLAndSPJG.spdl_id,SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dl_id.ToString());
                        }
                        #endregion
                    }
                    #endregion
                    #endregion
                }

                else
                {
                    #region 筛选简易商品
                    #region<筛选大类>
                    // Same tree as the jy false half: each text matches its counterpart except
                    // that jy=0 is added to every WHERE clause.
                    if (dl_id != 0)
                    {

                        #region<筛选小类>
                        if (xl_id == 0)
                        {
                            #region <筛选滞销类型>
                            // czff 0 in this half adds only jy=0 to the spdl_id test, with no
                            // sales or stock condition.
                            if (czff == 0)
                            {
                                // For dl_id 3, a row with spdl_id 3 and jy 0 is listed; a row with
                                // spdl_id 3 and jy 1 is not.
                                str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where SPZLAndSPJG.spdl_id={2} and jy=0  order by SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dl_id.ToString());
                            }

                            if (czff == 1)
                            {
                                // Three conditions joined by and: the spdl_id match, xssl above
                                // zero and jy=0; a product must meet all three.
                                str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where SPZLAndSPJG.spdl_id={2} and [xssl]>0 and [xssl] notnull and jy=0  order by SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dl_id.ToString());
                            }
                            if (czff == 2)
                            {
                                // czff 2 in this half: xssl exactly 0 and jy=0, both required
                                // along with the spdl_id match.
                                str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where SPZLAndSPJG.spdl_id={2} and [xssl]=0 and [xssl] notnull and jy=0   order by SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dl_id.ToString());
                            }
                            if (czff == 3)
                            {
                                // Stock and jy are tested together, so a row with kc 4 but jy 1 is
                                // still left out.
                                str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where SPZLAndSPJG.spdl_id={2} and KCVIEW.[kc]>0 and KCVIEW.[kc] notnull and jy=0   order by SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dl_id.ToString());
                            }
                            if (czff == 4)
                            {
                                // Both and terms sit outside the parentheses: spdl_id = {2} and
                                // (kc <= 0 or kc is null) and jy = 0, so a row with null kc but jy
                                // 1 is excluded.
                                str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where SPZLAndSPJG.spdl_id={2} and (KCVIEW.[kc]<=0 or KCVIEW.[kc] isnull) and jy=0   order by SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dl_id.ToString());
                            }
                            #endregion
                        }
                        #endregion

                        #region<不筛选小类>
                        else
                        {
                            #region <筛选滞销类型>
                            // xl_id branch with jy=0: each condition is xl_id = {2}, plus the czff
                            // test, plus jy=0, and {2} again comes from xl_id.
                            if (czff == 0)
                            {
                                // For xl_id 12 with jy true, every jy 0 row of xl_id 12 is listed
                                // whatever its sales or stock.
                                str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where SPZLAndSPJG.xl_id={2} and jy=0   order by SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), xl_id.ToString());
                            }
                            if (czff == 1)
                            {
                                // For xl_id 12: jy 0 and xssl 5 is kept, jy 0 and xssl 0.0 is
                                // dropped, jy 1 and xssl 5 is dropped.
                                str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where SPZLAndSPJG.xl_id={2} and [xssl]>0 and [xssl] notnull and jy=0   order by SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), xl_id.ToString());
                            }
                            if (czff == 2)
                            {
                                // Products of the xl_id with jy 0 and no net CKYY 2 or 6 quantity
                                // since startime.
                                str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where SPZLAndSPJG.xl_id={2} and [xssl]=0 and [xssl] notnull and jy=0   order by SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), xl_id.ToString());
                            }
                            if (czff == 3)
                            {
                                // kc above zero, jy 0 and the xl_id match, all joined by and.
                                str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where SPZLAndSPJG.xl_id={2} and KCVIEW.[kc]>0 and KCVIEW.[kc] notnull and jy=0   order by SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), xl_id.ToString());
                            }
                            if (czff == 4)
                            {
                                // The parentheses keep the null-stock test inside the xl_id and jy
                                // conditions, so a row must still match xl_id and have jy 0.
                                str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where SPZLAndSPJG.xl_id={2} and (KCVIEW.[kc]<=0 or KCVIEW.[kc] isnull) and jy=0   order by SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), xl_id.ToString());
                            }
                            #endregion
                        }
                        #endregion


                    }
                    #endregion

                    #region<不筛选大类>
                    else

                    {
                        #region <筛选滞销类型>
                        // All categories with jy true: jy=0 is the only condition for czff 0, so
                        // this lists every product whose jy is 0, grouped by spdl_id first.
                        if (czff == 0)
                        {
                            str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]  left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where jy=0   order by SPZLAndSPJG.spdl_id,SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        }
                        if (czff == 1)
                        {
                            // Across all categories: xssl above zero and jy 0.
                            str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where  [xssl]>0 and [xssl] notnull and jy=0   order by SPZLAndSPJG.spdl_id,SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dl_id.ToString());
                        }
                        if (czff == 2)
                        {
                            // xssl exactly zero and jy 0, across all categories.
                            str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where  [xssl]=0 and [xssl] notnull and jy=0   order by SPZLAndSPJG.spdl_id,SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dl_id.ToString());
                        }
                        if (czff == 3)
                        {
                            // kc above zero through KCVIEW.[kc], plus jy 0, across all categories.
                            str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where  KCVIEW.[kc]>0 and KCVIEW.[kc] notnull and jy=0   order by SPZLAndSPJG.spdl_id,SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dl_id.ToString());
                        }
                        if (czff == 4)
                        {
                            // The IsSYB fallback below uses this exact text, so the two produce
                            // the same rows for the same startime.
                            str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where  (KCVIEW.[kc]<=0 or KCVIEW.[kc] isnull) and jy=0   order by SPZLAndSPJG.spdl_id,SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dl_id.ToString());
                        }
                        #endregion
                    }
                    #endregion
                    #endregion

                }
                #region<防死机>
                // When IsSYB() returns false, str is replaced whatever jy, dl_id, xl_id and czff
                // were, so the call lists only rows with jy 0 and kc at or below zero or null
                // across all categories, still with the startime window in xssl, lr and xse. This
                // also fills str when czff was outside 0 to 4.
                if (!IsSYB())
                {
                    // Identical to the text built for jy true, dl_id 0 and czff 4, with the same
                    // time bounds.
                    str = string.Format("SELECT id,spmc,sptm,spdl_id,spdl as dlmc,abcl,spgg,spdw,kcxx,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,sm,DJTime,SPJGRQ,tj,sphh,xlmc,xl_id ,SPZLAndSPJG.spkh as spkh,sm,sppp,jj,jy,jytime,spsize ,(CASE  ifnull(SPLSJ,0) when 0 then 0 else round(SPDQZKJ/SPLSJ,2) end ) as [zk] ,pjjj,(round(KCVIEW.[kc],4)) as [kc],round(KCVIEW.kcje,2) as [kcje] ,(round(KHKCVIEW.[kc],4)) as [khkc] ,round((KCVIEW.[kc]*SPLSJ-KCVIEW.[kcje]),2) as [yjlr],(1-(round((CASE  ifnull(SPLSJ,0)   when 0 then 0  else (case ifnull(pjjj,0)  when 0 then SPLSJ   else PJJJ   end)/SPLSJ  end ),2))) as [mll]   ,ifnull(-(select round(sum(SPSL),4) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 ) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xssl] ,ifnull((select sum(spck_table.[xsje]-spck_table.[xscb]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'    and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [lr] ,ifnull((select sum(spck_table.[xsje]) from spck_table where spck_table.[CKDateTime] between  '{0}' and '{1}'      and (spck_table.[CKYY]=2 or spck_table.[CKYY]=6 or spck_table.[CKYY]=11 or spck_table.[CKYY]=3 or spck_table.[CKYY]=5 or spck_table.[CKYY]=14) and spck_table.[spzl_id]=SPZLAndSPJG.id),0.0) as [xse]  FROM SPZLAndSPJG  left join  KCVIEW on KCVIEW.[spzl_id]=SPZLANDSPJG.[id]   left join  KHKCVIEW on KHKCVIEW.[spkh]=SPZLANDSPJG.[spkh]  where  (KCVIEW.[kc]<=0 or KCVIEW.[kc] isnull) and jy=0   order by SPZLAndSPJG.spdl_id,SPZLAndSPJG.spkh,SPZLAndSPJG.spgg,SPZLAndSPJG.spsize ", startime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dl_id.ToString());
                }
                #endregion
                // The adapter is built from str and con; str must hold one of the texts by now,
                // since every branch and the IsSYB check only assign it.
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(str, con))
                {
                    // Fill appends the query rows to spzl_table; on the first call it also creates the
                    // columns from the result set, and later calls reuse them.
                    adapter.Fill(spzl_table);
                }
                // Zero rows, for example a czff 1 filter when nothing sold since startime, return
                // null rather than an empty table, so callers need a null check; spzl_table itself
                // remains with its columns and no rows.
                if (spzl_table.Rows.Count > 0)
                    return spzl_table;
                else
                    return null;
            }
            catch (Exception ex)
            {
                // Any exception from formatting, the adapter or Fill ends here; a bad query text
                // and a slow one take the same path.
                if (ent != null)
                {
                    // Set on ent runs before the modal message box, so it does not wait for the
                    // user to close the box.
                    ent.Set();
                }
                // The same timeout message is shown for every exception, and Show blocks this
                // thread until the user closes it.
                System.Windows.Forms.MessageBox.Show("数据库超时!请清理销售数据!", "提示！");
                // Null here matches the empty-result return, so callers cannot tell a failure from
                // no matching rows by the return value alone.
                return null;
            }

        }
        #endregion
        #endregion 
        #endregion


    }
}
