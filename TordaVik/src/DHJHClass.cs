/*
 * Keeps order-plan rows of SPDHJH_Table in step with a SQLite database through the public con
 * field, which the caller must set before any call. GetDHJHTable fills the cached dhjh_table from
 * a join with product and supplier names. SetGHS edits that cache by row index, and UpdataDHJH
 * writes every live cached row back, so the order is load, edit, then save. InsterDH, DelDHJHForid
 * and GetGHSMC go straight to the database and leave the cache alone. Exceptions are swallowed and
 * come back as null, false or 0.
 */
using System;
using System.Linq;
using System.Data.SQLite;
using System.Data;

namespace TordaVik
{
   public class DHJHClass
    {
       /// <summary>
       /// Commands here call ExecuteNonQuery or ExecuteReader on it directly, so it must already be
       /// open for InsterDH, UpdataDHJH, DelDHJHForid and GetGHSMC; only the adapter Fill in
       /// GetDHJHTable opens a closed connection by itself.
       /// </summary>
       public SQLiteConnection con;//数据库连接
       /// <summary>
       /// Shared cache: GetDHJHTable fills it, and SetGHS and UpdataDHJH address its rows by
       /// position, so their row numbers refer to the last load.
       /// </summary>
       DataTable dhjh_table = new DataTable();
       /// <summary>
       /// 读取订货计划表
       /// </summary>
       /// <returns>返回订货计划表</returns>
       public DataTable GetDHJHTable()
       {
           // Clear drops the old rows but keeps the columns, so unsaved SetGHS edits are lost on
           // reload.
           dhjh_table.Clear();
           try
           {
               // The left joins keep plan rows whose product or supplier no longer exists, with
               // null names. jhje is price times quantity rounded to 2 places, e.g. 3.333 * 3 =
               // 9.999 gives 10.0.
               string strCon = string.Format("select a.id as [id], b.[spmc] as [spmc],b.[sptm] as [sptm],b.[sphh] as [sphh],b.[spgg] as [spgg],b.[spdw] as [spdw] ,a.[spsl] as [spsl],a.[jhj] as [jhj],a.[gxtime] as [gxtime],round(a.[jhj]*a.[spsl],2) as [jhje],a.[ghs_id] as [ghs_id],a.[spzl_id] as [spzl_id]  ,c.[GHS] as [ghs],a.[sm] from spdhjh_table as a left join spzl_table as b on b.[id]=a.[spzl_id] left join ghs_table as c on c.[id]=a.[ghs_id]");
               SQLiteDataAdapter odda = new SQLiteDataAdapter(strCon, con);
               odda.Fill(dhjh_table);
               // An empty result gives null instead of an empty table, so callers must test for
               // null; the cache itself is still the empty table.
               if (dhjh_table.Rows.Count > 0)
               {
                   return dhjh_table;
               }
               else
               {
                   return null;
               }
           }
           catch (Exception)
           {
               return null;
           }
       }
      
       /// <summary>
       /// 添加订货计划
       /// </summary>
       /// <param name="spzl_id">商品ID</param>
       /// <param name="ghs_id">供货商ID</param>
       /// <param name="jhj">进货价</param>
       /// <param name="sl">数量</param>
       /// <param name="sm">说明</param>
       /// <returns></returns>
       public bool InsterDH(int spzl_id, int ghs_id, double jhj, double sl, string sm)
       {
           try
           {
               using (var cmd = new SQLiteCommand("INSERT INTO SPDHJH_Table (jhj,spsl,ghs_id,gxtime,sm,spzl_id) VALUES (@jhj,@spsl,@ghs_id,@gxtime,@sm,@spzl_id)", con))
               {
                   cmd.Parameters.Add("@jhj", DbType.Double, 8, "jhj").Value = jhj;
                   cmd.Parameters.Add("@spsl", DbType.Double, 8, "spsl").Value = sl;
                cmd.Parameters.Add("@ghs_id", DbType.Int32, 4, "ghs_id").Value = ghs_id;
                cmd.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = spzl_id;
                // gxtime is stored as date-only text, e.g. "2024-01-31" style, with no time part.
                cmd.Parameters.Add("@gxtime", DbType.DateTime, 4, "gxtime").Value = DateTime.Now.ToString("yyyy-MM-dd");
                cmd.Parameters.Add("@sm", DbType.String, 500, "sm").Value = sm;
                   // True only when the insert reports at least one affected row.
                   if (cmd.ExecuteNonQuery() == 0)
                   {
                       return false;
                   }
                   else
                   {
                       return true;
                   }

               }
           }
           catch (Exception) { return false; }
       }
       /// <summary>
       /// 更新对货价格
       /// </summary>
       /// <returns></returns>
       public bool UpdataDHJH()
       {
           try
           {

               SQLiteDataAdapter odda = new SQLiteDataAdapter();
               SQLiteCommand cmd = new SQLiteCommand();
               string strCon = "update SPDHJH_Table set jhj=@jhj,spsl=@spsl,ghs_id=@ghs_id,gxtime=@gxtime,sm=@sm,spzl_id=@spzl_id where id=@id ";
               // Every row goes through one UPDATE keyed by id whether or not it was edited, so
               // gxtime becomes today's date on all of them.
               for (int i = 0; i < dhjh_table.Rows.Count; i++)
               {
                   // Deleted rows cannot be read and are skipped; they are not removed from the
                   // database here, that takes DelDHJHForid.
                   if (dhjh_table.Rows[i].RowState != DataRowState.Detached && dhjh_table.Rows[i].RowState != DataRowState.Deleted)
                   {
                       cmd.Connection = con;
                       cmd.CommandText = strCon;
                       // The same command object is reused, so the previous row's parameters must
                       // be cleared first.
                       cmd.Parameters.Clear();
                       cmd.Parameters.Add("@jhj", DbType.Double, 8, "jhj").Value = dhjh_table.Rows[i]["jhj"];
                       cmd.Parameters.Add("@spsl", DbType.Double, 8, "spsl").Value = dhjh_table.Rows[i]["spsl"];
                       cmd.Parameters.Add("@ghs_id", DbType.Int32, 4, "ghs_id").Value = dhjh_table.Rows[i]["ghs_id"];
                       cmd.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = dhjh_table.Rows[i]["spzl_id"];
                       cmd.Parameters.Add("@gxtime", DbType.DateTime, 4, "gxtime").Value = DateTime.Now.ToString("yyyy-MM-dd");
                       cmd.Parameters.Add("@sm", DbType.String, 500, "sm").Value = dhjh_table.Rows[i]["sm"];
                       cmd.Parameters.Add("@id", DbType.Int32, 4, "id").Value = dhjh_table.Rows[i]["id"];
                       cmd.ExecuteNonQuery();

                   }
               }
               // There is no transaction: if a later row throws, false is returned while earlier
               // rows stay updated; an id that matches nothing still counts as success.
               return true;
           }
           catch (Exception)
           {
               return false;
           }
       }
       /// <summary>
       /// 删除订货计划
       /// </summary>
       /// <param name="id">订货计划ID</param>
       /// <returns>删除的行数</returns>
       public int DelDHJHForid(int id)
       {
           try
           {
               string strCon = string.Format("delete from SPDHJH_Table where id={0}", id.ToString());
               using (SQLiteCommand cmd = new SQLiteCommand(strCon, con))
               {
                   // Gives the number of rows deleted; an unknown id and an error both give 0.
                   int iR = cmd.ExecuteNonQuery();
                   return iR;
               }
           }
           catch (Exception)
           {
               return 0;
           }
       }
       /// <summary>
       /// 根据供货商ID得到供货商名称
       /// </summary>
       /// <param name="ghs_id"></param>
       /// <returns></returns>
       public string GetGHSMC(int ghs_id)
       {
           string pname = null;
           string strCon = string.Format("select GHS  FROM GHS_Table where id={0}", ghs_id.ToString());
           SQLiteCommand cmd = new SQLiteCommand();
           try
           {
               cmd.Connection = con;
               cmd.CommandType = CommandType.Text;
               cmd.CommandText = strCon;
               // Unknown id or error gives null; a NULL name in the table gives an empty string
               // through ToString.
               SQLiteDataReader rdr = cmd.ExecuteReader();
               if (!rdr.HasRows)
               {
                   rdr.Close();
                   return null;
               }
               if (rdr.Read())
               {
                   pname = rdr["GHS"].ToString();
               }
               rdr.Close();
               return pname;
           }
           catch (Exception)
           {
               return null;
           }
       }
       /// <summary>
       /// 快捷设置供货商
       /// </summary>
       /// <param name="selrow"></param>
       /// <param name="ghs_id"></param>
       public void SetGHS(int selrow, int ghs_id)
       {
           try
           {
               // Changes only the cached row, and only its ghs_id; the ghs name column keeps the
               // old text until the table is reloaded, and the database sees the change only after
               // UpdataDHJH. An out-of-range row is ignored.
               dhjh_table.Rows[selrow]["ghs_id"] = ghs_id;
           }
           catch (Exception)
           {
           }
       }
    }
}
