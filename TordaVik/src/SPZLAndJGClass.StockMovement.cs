/*
 * Reads stock-movement rows from spck_table in a SQLite database and returns them as a DataTable,
 * filtered by a date range and by a movement-code filter chosen with the integer sel. Each method
 * picks one of several near-identical SQL texts by sel, binds startdate and enddate as parameters,
 * and fills the shared field sprktemp_table through a SQLiteDataAdapter on the shared connection
 * con. GetKCYD returns a plain listing with absolute quantity and amount. GetKCYD2 adds per-row
 * profit and running stock balances computed by correlated subqueries. Both clear and reuse the
 * same table instance, and on any exception both call Set on ent when it is non-null and return
 * null.
 */
using System;


using System.Data;
using System.Data.SQLite;

using System.Windows.Forms;

namespace TordaVik
{
    public  partial  class SPZLAndJGClass:IDisposable
    {
        /// <summary>
        /// Returns movement rows whose CKYY code falls in the group chosen by sel: 0 is the
        /// combined set, 1 is code 5, 2 is code 10, 3 is code 3, 4 is code 7, 5 is codes 8 and 9, 6
        /// is codes 13 and 14, and 7 is code 12. These sel numbers do not match the ones GetKCYD2
        /// uses for the same codes. SPSL and SPJE come back through abs, so the sign of a stored
        /// quantity or amount is not visible in this result.
        /// </summary>
        public DataTable GetKCYD(string startdate, string enddate, int sel)
        {
            
            // DataTable.Clear removes rows but keeps columns, so columns added by an earlier fill,
            // including the extra ones GetKCYD2 produces, stay in the table and come back empty
            // for these rows. Because the same instance is returned every time, a caller still
            // holding an earlier result sees it emptied here.
            sprktemp_table.Clear();
            try
            {

                // If sel is outside 0 to 7, no branch assigns a query and getstring stays null
                // when it reaches the adapter.
                string getstring = null;
                // The combined set lists codes 3, 5, 7, 8, 9, 10, 11, 13 and 14 outright. It takes
                // code 12 only when SPJE is nonzero and SPSL is zero, so a code-12 row with SPSL 5
                // and SPJE 40 is left out here but appears under sel 7. Code 6 has a label in the
                // CASE but is not in the WHERE list, so it never appears. Only this branch also
                // selects spgg, spsize and spkh.
                if(sel==0)
                getstring = "select id,[spmc],[sphh],spgg,spsize,spkh,abs([SPSL]) as spsl ,abs(spck_table.[SPJE]) as spje,[CKDateTime],sm, (case spck_table.[CKYY] when 3 then '报废出库' when 5 then '盘亏' when 6 then '前台退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库'  when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库'  when 12 then '商品库存平均价调整' when 14 then '其它原因出库'  end ) as [kcyy] from spck_table  where (spck_table.[CKYY]=3 or spck_table.[CKYY]=5  or spck_table.[CKYY]=7 or spck_table.[CKYY]=8 or spck_table.[CKYY]=9 or spck_table.[CKYY]=10 or spck_table.[CKYY]=11  or (spck_table.[CKYY]=12 and spck_table.[SPJE]<>0 and spck_table.SPSL=0) or spck_table.[CKYY]=13 or spck_table.[CKYY]=14) and CKDateTime between @startdate || ' 00:00:00' and @enddate || ' 23:59:59' order by  spck_table.[CKDateTime] ";
                 // This and the following single-group branches reuse the full CASE, so kcyy still
                 // resolves to the label for whichever code the WHERE clause lets through.
                 if(sel==1)
                getstring = "select id,[spmc],[sphh],abs([SPSL]) as spsl ,abs(spck_table.[SPJE]) as spje,[CKDateTime],sm, (case spck_table.[CKYY] when 3 then '报废出库' when 5 then '盘亏' when 6 then '前台退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库'  when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库'  when 12 then '商品库存平均价调整' when 14 then '其它原因出库'  end ) as [kcyy] from spck_table  where (spck_table.[CKYY]=5) and CKDateTime between @startdate || ' 00:00:00' and @enddate || ' 23:59:59' order by  spck_table.[CKDateTime] ";
                if(sel==2)
                getstring = "select id,[spmc],[sphh],abs([SPSL]) as spsl ,abs(spck_table.[SPJE]) as spje,[CKDateTime],sm, (case spck_table.[CKYY] when 3 then '报废出库' when 5 then '盘亏' when 6 then '前台退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库'  when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库'  when 12 then '商品库存平均价调整' when 14 then '其它原因出库'  end ) as [kcyy] from spck_table  where (spck_table.[CKYY]=10) and CKDateTime between @startdate || ' 00:00:00' and @enddate || ' 23:59:59' order by  spck_table.[CKDateTime] ";
                      if(sel==3)
                getstring = "select id,[spmc],[sphh],abs([SPSL]) as spsl ,abs(spck_table.[SPJE]) as spje,[CKDateTime],sm, (case spck_table.[CKYY] when 3 then '报废出库' when 5 then '盘亏' when 6 then '前台退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库'  when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库'  when 12 then '商品库存平均价调整' when 14 then '其它原因出库'  end ) as [kcyy] from spck_table  where (spck_table.[CKYY]=3) and CKDateTime between @startdate || ' 00:00:00' and @enddate || ' 23:59:59' order by  spck_table.[CKDateTime] ";      
                      if(sel==4)
                getstring = "select id,[spmc],[sphh],abs([SPSL]) as spsl ,abs(spck_table.[SPJE]) as spje,[CKDateTime],sm, (case spck_table.[CKYY] when 3 then '报废出库' when 5 then '盘亏' when 6 then '前台退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库'  when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库'  when 12 then '商品库存平均价调整' when 14 then '其它原因出库'  end ) as [kcyy] from spck_table  where (spck_table.[CKYY]=7) and CKDateTime between @startdate || ' 00:00:00' and @enddate || ' 23:59:59' order by  spck_table.[CKDateTime] ";      
                      if(sel==5)
                getstring = "select id,[spmc],[sphh],abs([SPSL]) as spsl ,abs(spck_table.[SPJE]) as spje,[CKDateTime],sm, (case spck_table.[CKYY] when 3 then '报废出库' when 5 then '盘亏' when 6 then '前台退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库'  when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库'  when 12 then '商品库存平均价调整' when 14 then '其它原因出库'  end ) as [kcyy] from spck_table  where (spck_table.[CKYY]=8 or spck_table.[CKYY]=9) and CKDateTime between @startdate || ' 00:00:00' and @enddate || ' 23:59:59' order by  spck_table.[CKDateTime] ";      
                // Codes 13 and 14 are paired here in one branch, just as codes 8 and 9 are paired
                // under sel 5.
                if (sel == 6)
                    getstring = "select id,[spmc],[sphh],abs([SPSL]) as spsl ,abs(spck_table.[SPJE]) as spje,[CKDateTime],sm, (case spck_table.[CKYY] when 3 then '报废出库' when 5 then '盘亏' when 6 then '前台退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库'  when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库'  when 12 then '商品库存平均价调整' when 14 then '其它原因出库'  end ) as [kcyy] from spck_table  where (spck_table.[CKYY]=13 or spck_table.[CKYY]=14) and CKDateTime between @startdate || ' 00:00:00' and @enddate || ' 23:59:59' order by  spck_table.[CKDateTime] ";
                // Unlike sel 0, this branch applies no SPSL or SPJE condition, so every code-12
                // row in the range is returned.
                if (sel == 7)
                    getstring = "select id,[spmc],[sphh],abs([SPSL]) as spsl ,abs(spck_table.[SPJE]) as spje,[CKDateTime],sm, (case spck_table.[CKYY] when 3 then '报废出库' when 5 then '盘亏' when 6 then '前台退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库'  when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库'  when 12 then '商品库存平均价调整' when 14 then '其它原因出库'  end ) as [kcyy] from spck_table  where (spck_table.[CKYY]=12) and CKDateTime between @startdate || ' 00:00:00' and @enddate || ' 23:59:59' order by  spck_table.[CKDateTime] ";                 

                // The date bounds are built inside SQL by appending time-of-day text with ||. They
                // cover the start day from its first second to the end day's last second, provided
                // CKDateTime holds text that sorts in that same layout, because BETWEEN then
                // compares strings.
                SQLiteDataAdapter da = new SQLiteDataAdapter(getstring, con);
                // Dates are bound as parameters, not spliced into the SQL text, so the string
                // values are passed to SQLite unchanged.
                da.SelectCommand.Parameters.AddWithValue("@startdate", startdate);
                da.SelectCommand.Parameters.AddWithValue("@enddate", enddate);
                // A DbDataAdapter opens con for the fill if it is closed and returns it to its
                // prior state afterward. Rows are appended to the shared table, and missing
                // columns are added by name.
                da.Fill(sprktemp_table);
                // The returned reference is the shared field itself, not a copy.
                return sprktemp_table;

            }
            catch (Exception)
            {
                // Any failure inside the try, from building the adapter to filling the table, ends
                // here, and ent is signalled before the method returns.
                if (ent != null)
                {
                    ent.Set();
                }
                // Callers must treat null as failure, because a successful query with no matches
                // returns the empty table instead.
                return null;
            }             
              
        }

        /// <summary>
        /// Returns movement rows with signed SPSL and SPJE, profit lr, a kcyy label, and running
        /// balances jc and jcje per spzl_id. The sel values map as follows: 0 is all codes, 1 is
        /// code 2, 2 is code 1, 3 is code 5, 4 is code 10, 5 is code 3, 6 is code 6, 7 is code 7, 8
        /// is codes 13 and 14, 9 is code 12 with SPSL*SPJE zero, and 10 is code 12 with SPSL*SPJE
        /// nonzero.
        /// </summary>
        public DataTable GetKCYD2(string startdate, string enddate, int sel)
        {

            // The table is shared with GetKCYD, and Clear keeps columns, so after this call a
            // GetKCYD result carries these extra columns empty, and the reverse also holds.
            sprktemp_table.Clear();
            try
            {

                // A sel outside 0 to 10 leaves getstring null.
                string getstring = null;

                #region
                // lr is xsje minus xscb only for code-2 rows, so xsje 50 and xscb 32 give 18, and
                // every other row gets 0.0. A code-12 row is labelled by whether SPSL*SPJE is
                // zero. A code with no WHEN branch gets a null kcyy because the CASE has no ELSE.
                // jc sums the signed SPSL of every row of the same spzl_id with CKDateTime up to
                // this row's, then rounds to 3 places. jcje rounds each SPJE to 2 places before
                // summing, and it also counts every code-12 row of that item whatever its time.
                // For example, take rows SPSL 10/SPJE 100 at t1, SPSL -4/SPJE -40 at t2, and a
                // code-12 row SPSL 0/SPJE 5 at t3. The t2 row then gets jc 6 and jcje 65. Rows
                // sharing one timestamp each include all the others in their totals.
                if(sel==0)
                getstring = @"select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] 
                ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] 
                ,a.[SPJE],a.[CKDateTime],a.sm
                , (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货' 
                when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库'
                when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy] 
                  , (select round(sum(d.[SPSL]),3) 
                  from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc 
                  ,(select sum(round(d.[SPJE],2)) from spck_table as d 
                   where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje
                 from spck_table as a where a.CKDateTime between @startdate || ' 00:00:00' and @enddate || ' 23:59:59' order by  a.[CKDateTime] ";
                 // The running balances are still computed over all of the item's history, not
                 // only over code-2 rows, so jc and jcje here match the values the same row has
                 // under sel 0.
                 if(sel==1)
                getstring = @"select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] 
                ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] 
                ,a.[SPJE],a.[CKDateTime],a.sm
                , (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货' 
                when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库'
                when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy] 
                  , (select round(sum(d.[SPSL]),3) 
                  from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc 
                  ,(select sum(round(d.[SPJE],2)) from spck_table as d 
                   where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje
                 from spck_table as a where a.CKDateTime between @startdate || ' 00:00:00' and @enddate || ' 23:59:59' and a.[CKYY]=2 order by  a.[CKDateTime] ";
                // Code 1 is reached through sel 2 here, while code 2 is sel 1, so the order does
                // not follow the code numbers.
                if(sel==2)
                getstring = @"select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] 
                ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] 
                ,a.[SPJE],a.[CKDateTime],a.sm
                , (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货' 
                when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库'
                when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy] 
                  , (select round(sum(d.[SPSL]),3) 
                  from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc 
                  ,(select sum(round(d.[SPJE],2)) from spck_table as d 
                   where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje
                 from spck_table as a where a.CKDateTime between @startdate || ' 00:00:00' and @enddate || ' 23:59:59' and a.[CKYY]=1 order by  a.[CKDateTime] ";
                      if(sel==3)
                getstring = @"select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] 
                ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] 
                ,a.[SPJE],a.[CKDateTime],a.sm
                , (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货' 
                when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库'
                when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy] 
                  , (select round(sum(d.[SPSL]),3) 
                  from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc 
                  ,(select sum(round(d.[SPJE],2)) from spck_table as d 
                   where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje
                 from spck_table as a where a.CKDateTime between @startdate || ' 00:00:00' and @enddate || ' 23:59:59' and a.[CKYY]=5 order by  a.[CKDateTime] ";
                      if(sel==4)
                getstring = @"select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] 
                ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] 
                ,a.[SPJE],a.[CKDateTime],a.sm
                , (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货' 
                when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库'
                when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy] 
                  , (select round(sum(d.[SPSL]),3) 
                  from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc 
                  ,(select sum(round(d.[SPJE],2)) from spck_table as d 
                   where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje
                 from spck_table as a where a.CKDateTime between @startdate || ' 00:00:00' and @enddate || ' 23:59:59' and a.[CKYY]=10 order by  a.[CKDateTime] ";
                      if(sel==5)
                getstring = @"select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] 
                ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] 
                ,a.[SPJE],a.[CKDateTime],a.sm
                , (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货' 
                when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库'
                when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy] 
                  , (select round(sum(d.[SPSL]),3) 
                  from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc 
                  ,(select sum(round(d.[SPJE],2)) from spck_table as d 
                   where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje
                 from spck_table as a where a.CKDateTime between @startdate || ' 00:00:00' and @enddate || ' 23:59:59' and a.[CKYY]=3 order by  a.[CKDateTime] ";
                // Code 6 is selectable here, while GetKCYD never returns it.
                if (sel == 6)
                    getstring = @"select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] 
                ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] 
                ,a.[SPJE],a.[CKDateTime],a.sm
                , (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货' 
                when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库'
                when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy] 
                  , (select round(sum(d.[SPSL]),3) 
                  from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc 
                  ,(select sum(round(d.[SPJE],2)) from spck_table as d 
                   where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje
                 from spck_table as a where a.CKDateTime between @startdate || ' 00:00:00' and @enddate || ' 23:59:59' and a.[CKYY]=6 order by  a.[CKDateTime] ";
                if (sel == 7)
                    getstring = @"select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] 
                ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] 
                ,a.[SPJE],a.[CKDateTime],a.sm
                , (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货' 
                when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库'
                when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy] 
                  , (select round(sum(d.[SPSL]),3) 
                  from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc 
                  ,(select sum(round(d.[SPJE],2)) from spck_table as d 
                   where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje
                 from spck_table as a where a.CKDateTime between @startdate || ' 00:00:00' and @enddate || ' 23:59:59' and a.[CKYY]=7 order by  a.[CKDateTime] ";
                // Both codes appear together because the WHERE clause uses an OR inside
                // parentheses. Without the parentheses, the date condition would bind to only one
                // of the codes.
                if (sel == 8)
                    getstring = @"select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] 
                ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] 
                ,a.[SPJE],a.[CKDateTime],a.sm
                , (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货' 
                when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库'
                when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy] 
                  , (select round(sum(d.[SPSL]),3) 
                  from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc 
                  ,(select sum(round(d.[SPJE],2)) from spck_table as d 
                   where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje
                 from spck_table as a where a.CKDateTime between @startdate || ' 00:00:00' and @enddate || ' 23:59:59' and (a.[CKYY]=13 or a.[CKYY]=14) order by  a.[CKDateTime] ";
                 
                // This branch returns only code-12 rows whose SPSL*SPJE is zero, which is the same
                // condition the kcyy CASE uses to pick its first label. An SPSL of 0 with an SPJE
                // of 5 is included here, and an SPSL of 3 with an SPJE of 9 goes to sel 10.
                if(sel==9)
                getstring = @"select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] 
                ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] 
                ,a.[SPJE],a.[CKDateTime],a.sm
                , (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货' 
                when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库'
                when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy] 
                  , (select round(sum(d.[SPSL]),3) 
                  from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc 
                  ,(select sum(round(d.[SPJE],2)) from spck_table as d 
                   where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje
                 from spck_table as a where a.CKDateTime between @startdate || ' 00:00:00' and @enddate || ' 23:59:59' and a.[CKYY]=12 and a.SPSL*a.SPJE=0 order by  a.[CKDateTime] ";
                       // This query has no CKDateTime condition, so it returns every code-12 row
                       // with a nonzero SPSL*SPJE regardless of startdate and enddate. The two
                       // parameters are still bound below but do not affect this result.
                       if(sel==10)

                getstring = @"select a.id,a.[spmc],a.[sphh],a.[SPSL],a.[CKYY],a.[xsje],a.[spgg],a.[spkh],a.[spsize] 
                ,(case a.ckyy when 2 then a.[xsje]-a.[xscb] else 0.0 end) as [lr] 
                ,a.[SPJE],a.[CKDateTime],a.sm
                , (case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货' 
                when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库'
                when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end ) as [kcyy] 
                  , (select round(sum(d.[SPSL]),3) 
                  from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]=a.[spzl_id]) as jc 
                  ,(select sum(round(d.[SPJE],2)) from spck_table as d 
                   where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]=a.[spzl_id]) as jcje
                 from spck_table as a where  a.[CKYY]=12 and a.SPSL*a.SPJE<>0 order by  a.[CKDateTime] ";

                #endregion
                // The correlated subqueries run once per returned row and scan spck_table for the
                // same spzl_id, so the cost grows with both the size of the result and the item's
                // history.
                SQLiteDataAdapter da = new SQLiteDataAdapter(getstring, con);
                da.SelectCommand.Parameters.AddWithValue("@startdate", startdate);
                da.SelectCommand.Parameters.AddWithValue("@enddate", enddate);
                // The signed SPSL and SPJE values fill columns with the same names GetKCYD fills
                // with absolute values, so a caller cannot tell from the column alone which method
                // produced a value.
                da.Fill(sprktemp_table);
                // As in GetKCYD, the shared instance is returned, and the next call to either
                // method clears it.
                return sprktemp_table;

            }
            catch (Exception)
            {
                // The failure handling is the same as in GetKCYD: ent is signalled when present
                // and null is returned, which lets a waiting caller continue instead of blocking.
                if (ent != null)
                {
                    ent.Set();
                }
                return null;
            }
        }
    }
}
