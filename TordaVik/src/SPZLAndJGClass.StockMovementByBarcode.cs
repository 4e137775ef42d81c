/*
 * Reads stock movement rows from the SQLite table spck_table and returns them in the shared
 * sprktemp_table DataTable, filtered by a date range, by a movement-type selector and, optionally,
 * by a search text. GetKCYD3 chooses one fixed SQL string in two steps: whether sptm is empty
 * decides if a text-match condition is added, and sel decides which CKYY codes are kept. Every
 * query returns the same column list, including a label per row, the sale profit, and running
 * quantity and amount totals per spzl_id worked out by correlated subqueries. The date strings and
 * the search text are bound as parameters before the adapter fills the table. On any exception the
 * method calls Set on ent and returns null instead of throwing.
 */
using System;
using System.Data;
using System.Data.SQLite; 

namespace TordaVik
{
    public partial class SPZLAndJGClass : IDisposable
    {
        /// <summary>
        /// Gets rows for one report view. startdate and enddate are date-only strings, because the
        /// method appends the time of day itself. sel picks the movement type, with 0 to 10
        /// handled. An empty or null sptm means no text filter. On success it returns the class
        /// field sprktemp_table itself, so every call hands back the same DataTable instance. On
        /// failure it returns null.
        /// </summary>
        public DataTable GetKCYD3(string startdate, string enddate, int sel, string sptm)
        { 
            // The table is cleared before anything else because Fill adds to whatever rows the
            // table already holds. Without this step, results from the previous call would stay
            // mixed in. A caller still holding the table from an earlier call will also see it
            // emptied here, since it is the same object.
            sprktemp_table.Clear();
            // SQL selection, parameter binding and Fill all run inside this try. Any exception
            // from them ends in the catch below, which returns null.
            try
            {
                // Only the branch whose sel matches assigns sql. For a sel outside 0 to 10 no
                // branch runs, so sql is still null when it reaches the SQLiteDataAdapter
                // constructor.
                string sql = null;
                // When sptm is empty, none of the queries in this branch mention @sptm. That is
                // why the parameter is bound further down only for a non-empty sptm.
                if (String.IsNullOrEmpty(sptm))
                {
                    // All rows in the date range, of every movement type. The profit column lr is
                    // xsje minus xscb for sales (CKYY 2), as in GetKCYD2.
                    if (sel == 0)
                    {
                        // jc is the running quantity for the row's product: round(sum(SPSL), 3)
                        // over every spck_table row with the same spzl_id and a CKDateTime at or
                        // before this row's. It is not limited to the chosen date range, so
                        // earlier history counts too. Rows with the same timestamp all get the
                        // same jc. jcje sums SPJE rounded to 2 places before summing, so three
                        // values of 0.333 give 0.99, not 0.999. jcje also always includes every
                        // CKYY 12 row of that spzl_id, even one dated after this row.
                        sql = "select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] ,a.[SPJE],a.[CKDateTime],a.sm, (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy]   , (select round(sum(d.[SPSL]),3)   from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc   ,(select sum(round(d.[SPJE],2)) from spck_table as d    where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje  from spck_table as a where a.CKDateTime between @startdate and @enddate order by  a.[CKDateTime] ";
                    }
                    // sel 1 keeps only CKYY 2 rows. These are the only rows for which lr is
                    // anything other than 0.0.
                    if (sel == 1)//销售出库
                    {
                         // The kcyy CASE maps each listed CKYY code to a fixed text label. Code 12
                         // is split by SPSL*SPJE: a product of 0 gets one label and any other
                         // product gets the other, the same split that sel 9 and sel 10 filter on.
                         // A code not listed, such as 4, matches no WHEN, and since there is no
                         // ELSE, kcyy is NULL for it.
                         sql = "select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] ,a.[SPJE],a.[CKDateTime],a.sm, (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy]   , (select round(sum(d.[SPSL]),3)   from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc   ,(select sum(round(d.[SPJE],2)) from spck_table as d    where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje  from spck_table as a where a.CKDateTime between @startdate and @enddate and a.[CKYY]=2 order by  a.[CKDateTime] ";

                    }
                    // sel 2 keeps only CKYY 1 rows. The rest of the statement matches the sel 0
                    // query.
                    if (sel == 2)//采购入库
                    {
                       sql= "select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] ,a.[SPJE],a.[CKDateTime],a.sm, (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy]   , (select round(sum(d.[SPSL]),3)   from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc   ,(select sum(round(d.[SPJE],2)) from spck_table as d    where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje  from spck_table as a where a.CKDateTime between @startdate and @enddate and a.[CKYY]=1 order by  a.[CKDateTime] ";

                    }
                    // sel 3 keeps CKYY 5, not CKYY 3. The sel value and the CKYY code differ here
                    // and for sel 4 and sel 5, so the mapping cannot be derived from sel; it lives
                    // only in these string literals.
                    if (sel == 3)
                    {
                        sql = "select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] ,a.[SPJE],a.[CKDateTime],a.sm, (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy]   , (select round(sum(d.[SPSL]),3)   from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc   ,(select sum(round(d.[SPJE],2)) from spck_table as d    where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje  from spck_table as a where a.CKDateTime between @startdate and @enddate and a.[CKYY]=5 order by  a.[CKDateTime] ";

                    }
                    // sel 4 keeps only CKYY 10 rows.
                    if (sel == 4)//盘盈
                    {
                        sql = "select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] ,a.[SPJE],a.[CKDateTime],a.sm, (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy]   , (select round(sum(d.[SPSL]),3)   from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc   ,(select sum(round(d.[SPJE],2)) from spck_table as d    where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje  from spck_table as a where a.CKDateTime between @startdate and @enddate and a.[CKYY]=10 order by  a.[CKDateTime] ";

                    }
                    // sel 5 keeps CKYY 3. It is the mirror of sel 3, which keeps CKYY 5.
                    if (sel == 5)
                    {
                        sql = "select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] ,a.[SPJE],a.[CKDateTime],a.sm, (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy]   , (select round(sum(d.[SPSL]),3)   from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc   ,(select sum(round(d.[SPJE],2)) from spck_table as d    where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje  from spck_table as a where a.CKDateTime between @startdate and @enddate and a.[CKYY]=3 order by  a.[CKDateTime] ";

                    }
                    // sel 6 keeps only CKYY 6 rows. sel and code coincide here.
                    if (sel == 6)//客户退货
                    {
                        sql = "select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] ,a.[SPJE],a.[CKDateTime],a.sm, (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy]   , (select round(sum(d.[SPSL]),3)   from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc   ,(select sum(round(d.[SPJE],2)) from spck_table as d    where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje  from spck_table as a where a.CKDateTime between @startdate and @enddate and a.[CKYY]=6 order by  a.[CKDateTime] ";

                    }
                    // sel 7 keeps only CKYY 7 rows.
                    if (sel == 7)//采购退货
                    {
                        sql = "select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] ,a.[SPJE],a.[CKDateTime],a.sm, (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy]   , (select round(sum(d.[SPSL]),3)   from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc   ,(select sum(round(d.[SPJE],2)) from spck_table as d    where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje  from spck_table as a where a.CKDateTime between @startdate and @enddate and a.[CKYY]=7 order by  a.[CKDateTime] ";

                    }
                    // sel 8 keeps two codes, 13 and 14. The OR is wrapped in parentheses because
                    // AND binds tighter than OR. Without them, every CKYY 14 row would be returned
                    // whatever its date.
                    if (sel == 8)
                    {
                        sql = "select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] ,a.[SPJE],a.[CKDateTime],a.sm, (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy]   , (select round(sum(d.[SPSL]),3)   from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc   ,(select sum(round(d.[SPJE],2)) from spck_table as d    where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje  from spck_table as a where a.CKDateTime between @startdate and @enddate and (a.[CKYY]=13 or a.[CKYY]=14) order by  a.[CKDateTime] ";

                    }
                    // sel 9 keeps CKYY 12 rows where SPSL*SPJE is 0, meaning the quantity or the
                    // amount is zero. For example, SPSL 0 with SPJE 12.5 qualifies. These are the
                    // rows given the first CKYY 12 label in kcyy.
                    if (sel == 9)//手动进价调整
                    {
                         sql = "select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] ,a.[SPJE],a.[CKDateTime],a.sm, (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy]   , (select round(sum(d.[SPSL]),3)   from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc   ,(select sum(round(d.[SPJE],2)) from spck_table as d    where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje  from spck_table as a where a.CKDateTime between @startdate and @enddate and a.[CKYY]=12 and a.SPSL*a.SPJE=0 order by  a.[CKDateTime] ";

                    }
                    // sel 10 keeps CKYY 12 rows whose SPSL*SPJE is non-zero.
                    if (sel == 10)
                    {
                         // This query has no CKDateTime condition, so the same rows come back
                         // whatever dates are passed. The @startdate and @enddate parameters are
                         // still bound below but this statement does not use them.
                         sql = "select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] ,a.[SPJE],a.[CKDateTime],a.sm, (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy]   , (select round(sum(d.[SPSL]),3)   from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc   ,(select sum(round(d.[SPJE],2)) from spck_table as d    where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje  from spck_table as a where  a.CKYY=12 and a.SPSL*a.SPJE<>0 order by  a.[CKDateTime] ";

                    }
                }
                else
                {
                    // The search branch uses the same sel-to-CKYY mapping as the branch above.
                    // Each statement additionally ANDs the text-match condition onto the row
                    // filter.
                    if (sel == 0)
                    {
                        // A row matches when sptm equals sptm or spkh exactly, or when spmc
                        // contains the text anywhere. || is SQLite string concatenation, so
                        // '%'||@sptm||'%' becomes a LIKE pattern around the bound value. For
                        // example, "ab" matches an spmc of "xaby". A % or _ inside sptm acts as a
                        // LIKE wildcard. The outer parentheses stop these ORs from bypassing the
                        // date and type conditions.
                        sql = "select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] ,a.[SPJE],a.[CKDateTime],a.sm, (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy]   , (select round(sum(d.[SPSL]),3)   from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc   ,(select sum(round(d.[SPJE],2)) from spck_table as d    where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje  from spck_table as a where a.CKDateTime between @startdate and @enddate and (a.sptm=@sptm or a.spkh=@sptm or  a.spmc like '%'||@sptm||'%') order by  a.[CKDateTime] ";
                    }
                    // As in the unfiltered branch, sel 1 through 7 each keep a single code: 1→2,
                    // 2→1, 3→5, 4→10, 5→3, 6→6, 7→7. Each is now combined with the text match.
                    if (sel == 1)//销售出库
                    {
                        sql = "select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] ,a.[SPJE],a.[CKDateTime],a.sm, (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy]   , (select round(sum(d.[SPSL]),3)   from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc   ,(select sum(round(d.[SPJE],2)) from spck_table as d    where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje  from spck_table as a where a.CKDateTime between @startdate and @enddate and a.[CKYY]=2 and (a.sptm=@sptm or a.spkh=@sptm or  a.spmc like '%'||@sptm||'%') order by  a.[CKDateTime] ";

                    }
                    // Purchase-type rows, CKYY 1, that also satisfy the text match.
                    if (sel == 2)//采购入库
                    {
                        sql = "select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] ,a.[SPJE],a.[CKDateTime],a.sm, (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy]   , (select round(sum(d.[SPSL]),3)   from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc   ,(select sum(round(d.[SPJE],2)) from spck_table as d    where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje  from spck_table as a where a.CKDateTime between @startdate and @enddate and a.[CKYY]=1 and (a.sptm=@sptm or a.spkh=@sptm or  a.spmc like '%'||@sptm||'%') order by  a.[CKDateTime] ";

                    }
                    // Again sel 3 maps to CKYY 5. Keep this in step with the sel 3 query of the
                    // unfiltered branch.
                    if (sel == 3)
                    {
                        sql = "select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] ,a.[SPJE],a.[CKDateTime],a.sm, (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy]   , (select round(sum(d.[SPSL]),3)   from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc   ,(select sum(round(d.[SPJE],2)) from spck_table as d    where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje  from spck_table as a where a.CKDateTime between @startdate and @enddate and a.[CKYY]=5 and (a.sptm=@sptm or a.spkh=@sptm or  a.spmc like '%'||@sptm||'%') order by  a.[CKDateTime] ";

                    }
                    if (sel == 4)//盘盈
                    {
                        sql = "select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] ,a.[SPJE],a.[CKDateTime],a.sm, (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy]   , (select round(sum(d.[SPSL]),3)   from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc   ,(select sum(round(d.[SPJE],2)) from spck_table as d    where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje  from spck_table as a where a.CKDateTime between @startdate and @enddate and a.[CKYY]=10 and (a.sptm=@sptm or a.spkh=@sptm or  a.spmc like '%'||@sptm||'%') order by  a.[CKDateTime] ";

                    }
                    // sel 5 maps to CKYY 3, mirroring sel 3 as above.
                    if (sel == 5)
                    {
                        sql = "select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] ,a.[SPJE],a.[CKDateTime],a.sm, (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy]   , (select round(sum(d.[SPSL]),3)   from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc   ,(select sum(round(d.[SPJE],2)) from spck_table as d    where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje  from spck_table as a where a.CKDateTime between @startdate and @enddate and a.[CKYY]=3 and (a.sptm=@sptm or a.spkh=@sptm or  a.spmc like '%'||@sptm||'%') order by  a.[CKDateTime] ";

                    }
                    if (sel == 6)//客户退货
                    {
                        sql = "select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] ,a.[SPJE],a.[CKDateTime],a.sm, (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy]   , (select round(sum(d.[SPSL]),3)   from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc   ,(select sum(round(d.[SPJE],2)) from spck_table as d    where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje  from spck_table as a where a.CKDateTime between @startdate and @enddate and a.[CKYY]=6 and (a.sptm=@sptm or a.spkh=@sptm or  a.spmc like '%'||@sptm||'%') order by  a.[CKDateTime] ";

                    }
                    if (sel == 7)//采购退货
                    {
                        sql = "select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] ,a.[SPJE],a.[CKDateTime],a.sm, (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy]   , (select round(sum(d.[SPSL]),3)   from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc   ,(select sum(round(d.[SPJE],2)) from spck_table as d    where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje  from spck_table as a where a.CKDateTime between @startdate and @enddate and a.[CKYY]=7 and (a.sptm=@sptm or a.spkh=@sptm or  a.spmc like '%'||@sptm||'%') order by  a.[CKDateTime] ";

                    }
                    // The two codes sit in their own parentheses, separate from the text-match
                    // group. This way both ORs stay inside their AND terms.
                    if (sel == 8)
                    {
                        sql = "select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] ,a.[SPJE],a.[CKDateTime],a.sm, (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy]   , (select round(sum(d.[SPSL]),3)   from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc   ,(select sum(round(d.[SPJE],2)) from spck_table as d    where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje  from spck_table as a where a.CKDateTime between @startdate and @enddate and (a.[CKYY]=13 or a.[CKYY]=14) and (a.sptm=@sptm or a.spkh=@sptm or  a.spmc like '%'||@sptm||'%') order by  a.[CKDateTime] ";

                    }
                    // Zero-product CKYY 12 rows, narrowed by date and by the text match.
                    if (sel == 9)//手动进价调整
                    {
                        sql = "select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] ,a.[SPJE],a.[CKDateTime],a.sm, (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy]   , (select round(sum(d.[SPSL]),3)   from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc   ,(select sum(round(d.[SPJE],2)) from spck_table as d    where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje  from spck_table as a where a.CKDateTime between @startdate and @enddate and a.[CKYY]=12 and a.SPSL*a.SPJE=0 and (a.sptm=@sptm or a.spkh=@sptm or  a.spmc like '%'||@sptm||'%') order by  a.[CKDateTime] ";

                    }
                    // The search variant of sel 10 also has no date condition. Only the CKYY 12
                    // test, the non-zero product and the text match narrow it.
                    if (sel == 10)
                    {
                        sql = "select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] ,a.[SPJE],a.[CKDateTime],a.sm, (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy]   , (select round(sum(d.[SPSL]),3)   from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc   ,(select sum(round(d.[SPJE],2)) from spck_table as d    where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje  from spck_table as a where  a.[CKYY]=12 and a.SPSL*a.SPJE<>0 and (a.sptm=@sptm or a.spkh=@sptm or  a.spmc like '%'||@sptm||'%') order by  a.[CKDateTime] ";

                    }
                }
                
                
             
                // con is the class's connection field. When the connection is closed,
                // DbDataAdapter.Fill opens it and closes it again itself, and an open connection
                // is left open.
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, con);
                // Appending 00:00:00 here and 23:59:59 below makes BETWEEN, which includes both
                // ends, cover the whole of each given day. A startdate of "D" becomes "D
                // 00:00:00".
                adapter.SelectCommand.Parameters.AddWithValue("@startdate", startdate + " 00:00:00");
                // enddate is extended to the last second of its day. A row stamped at 23:59:59 on
                // that day is still included.
                adapter.SelectCommand.Parameters.AddWithValue("@enddate", enddate + " 23:59:59");
                // @sptm is bound only for a non-empty search text, because only the search-branch
                // statements contain that placeholder.
                if (!String.IsNullOrEmpty(sptm))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@sptm", sptm);
                }
                // Fill runs the chosen statement and adds one DataRow per result row to
                // sprktemp_table. Columns are added from the result if the table does not already
                // have them.
                adapter.Fill(sprktemp_table); 


                // This returns the field itself, not a copy. The next call to GetKCYD3 clears and
                // refills this same object.
                return sprktemp_table;

            }
            catch (Exception e)
            {
                // ent is optional: it is signalled only when it has been set. The null check keeps
                // this catch from throwing a second exception.
                if (ent != null)
                {
                    ent.Set();
                }
                // The exception is neither rethrown nor passed on. A null return is the only sign
                // of failure that reaches the caller, so callers have to check for it before using
                // the table.
                return null;
            }
        }
    }
}
