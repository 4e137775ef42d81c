/*
 * Handles supplier records in GHS_Table over the public con connection. GetGHSTable and CZGhs both
 * refill the same cached ghs_table, so the row-number getters and UpdataGHS work on whichever of
 * the two ran last. UpdataGHS sends cache edits back through a data adapter, while InsterGHS,
 * DelGHSForid and GetIdForName query the database directly. Failures turn into null, 0 or false
 * rather than exceptions.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;

namespace TordaVik
{
   public class GHSClass:IDisposable
    {
       /// <summary>
       /// Must be set before use, and opened for the methods that run commands themselves rather
       /// than through an adapter.
       /// </summary>
       public  SQLiteConnection con;//数据库连接
       /// <summary>
       /// Holds either the full supplier list or the last search result; row numbers passed to the
       /// getters index into it.
       /// </summary>
       DataTable ghs_table = new DataTable();
       /// <summary>
       /// 读取供货商信息表
       /// </summary>
       /// <returns>返回供货商信息表</returns>
       public DataTable GetGHSTable()
       {
           // Old rows are dropped before refilling, including unsaved edits.
           ghs_table.Clear();
           try
           {
               string strCon = string.Format("select * from GHS_Table");
               SQLiteDataAdapter odda = new SQLiteDataAdapter(strCon, con);
               odda.Fill(ghs_table);
               // No suppliers gives null, not an empty table.
               if (ghs_table.Rows.Count > 0)
               {
                   return ghs_table;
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
       /// 删除供货商信息
       /// </summary>
       /// <param name="id">供货商ID</param>
       /// <returns>删除的行数</returns>
       public int DelGHSForid(int id)
       {
           try
           {
               string strCon = string.Format("delete from GHS_Table where id={0}", id.ToString());
               SQLiteCommand cmd = new SQLiteCommand(strCon, con);
               // Rows deleted; 0 for an unknown id or on error.
               int iR = cmd.ExecuteNonQuery();
               return iR;
           }
           catch (Exception)
           {
               return 0;
           }
       }
       /// <summary>
       /// 根据行号获得供货商ID
       /// </summary>
       /// <param name="selrow">行号</param>
       /// <returns></returns>
       public int GetRowGHSid(int selrow)
       {
           try
           {
               // A row number at or past the end gives 0; a negative one throws inside the try and
               // also ends as 0.
               if (ghs_table.Rows.Count <= selrow)
               {
                   return 0;
               }
               // Values of a Deleted row cannot be read, so the state is checked before the id.
               if (ghs_table.Rows[selrow].RowState == DataRowState.Deleted || ghs_table.Rows[selrow].RowState == DataRowState.Detached)
               {
                   return 0;
               }
               return Convert.ToInt32(ghs_table.Rows[selrow]["id"]);
           }
           catch (Exception)
           {
               return 0;
           }
       }
       /// <summary>
       /// 根据行号获得供货商名称
       /// </summary>
       /// <param name="selrow">行号</param>
       /// <returns></returns>
       public string GetRowGHSMC(int selrow)
       {
           // Unlike GetRowGHSid there is no try here, so a negative row number throws to the
           // caller.
           if (ghs_table.Rows.Count <= selrow)
           {
               return null;
           }
           if (ghs_table.Rows[selrow].RowState == DataRowState.Deleted || ghs_table.Rows[selrow].RowState == DataRowState.Detached)
           {
               return null;
           }
           // A NULL name becomes an empty string through Convert.ToString.
           return Convert.ToString(ghs_table.Rows[selrow]["GHS"]);
       }



       /// <summary>
       /// 根据行号获得供货商电话
       /// </summary>
       /// <param name="selrow">行号</param>
       /// <returns></returns>
       public string GetRowGHSph(int selrow)
       {
           try
           {


               if (ghs_table.Rows.Count <= selrow)
               {
                   return null;
               }
               if (ghs_table.Rows[selrow].RowState == DataRowState.Deleted || ghs_table.Rows[selrow].RowState == DataRowState.Detached)
               {
                   return null;
               }
               // A NULL phone gives an empty string, the same as an empty phone.
               return Convert.ToString(ghs_table.Rows[selrow]["phone"]);
           }
           catch (Exception)
           {
               return null;
           }
       }

       /// <summary>
       /// 根据行号获得供货商联系人
       /// </summary>
       /// <param name="selrow">行号</param>
       /// <returns></returns>
       public string GetRowGHSname(int selrow)
       {
           if (ghs_table.Rows.Count <= selrow)
           {
               return null;
           }
           if (ghs_table.Rows[selrow].RowState == DataRowState.Deleted || ghs_table.Rows[selrow].RowState == DataRowState.Detached)
           {
               return null;
           }
           // Like the phone getter, returns the contact column and turns NULL into an empty
           // string.
           return Convert.ToString(ghs_table.Rows[selrow]["lxr"]);
       }


       /// <summary>
       /// 更新供货商信息
       /// </summary>
       /// <returns></returns>
       public bool UpdataGHS()
       {
           try
           {

               SQLiteDataAdapter odda = new SQLiteDataAdapter();
               SQLiteCommand cmd = new SQLiteCommand();
               string strCon = "update GHS_Table set GHS=@GHS,lxr=@lxr,phone=@phone,addre=@addre,zh=@zh,emial=@emial,sm=@sm where id=@id ";
               cmd.Connection = con;
               cmd.CommandText = strCon;
                  // Parameters are bound by source column name, so for each modified row the
                  // adapter copies that row's current values into them before running the UPDATE.
                  cmd.Parameters.Add("@GHS", DbType.String, 50, "GHS");
               cmd.Parameters.Add("@lxr", DbType.String, 50, "lxr");
               cmd.Parameters.Add("@phone", DbType.String, 50, "phone");
               cmd.Parameters.Add("@addre", DbType.String, 50, "addre");
               cmd.Parameters.Add("@zh", DbType.String, 50, "zh");
               cmd.Parameters.Add("@emial", DbType.String, 50, "emial");
               cmd.Parameters.Add("@sm", DbType.String, 200, "sm");
               cmd.Parameters.Add("@id", DbType.Int32, 4, "id");
               // Only UpdateCommand is set, so rows added to or deleted from the cache make Update
               // throw, which ends in false.
               odda.UpdateCommand = cmd;
               // Update returns the number of rows written; when nothing was edited it is 0, so
               // "no changes" and failure both give false.
               if (odda.Update(ghs_table) > 0)
               {
                   return true;
               }
               else
               {
                   return false;
               }
           }
           catch (Exception)
           {
               return false;
           }
       }

       /// <summary>
       /// Inserts one supplier and returns its id, or 0 when the insert or the lookup fails.
       /// </summary>
       public int InsterGHS(string GHS, string lxr, string phone, string addre, string zh, string emial, string sm)
       {
           try
           {
               using (var cmd = new SQLiteCommand("INSERT INTO GHS_Table (GHS,lxr,phone,addre,zh,emial,sm) VALUES (@GHS,@lxr,@phone,@addre,@zh,@emial,@sm)", con))
               {
                   cmd.Parameters.Add("@GHS", DbType.String, 50, "GHS").Value = GHS;
                   cmd.Parameters.Add("@lxr", DbType.String, 50, "lxr").Value = lxr;
                   cmd.Parameters.Add("@phone", DbType.String, 50, "phone").Value = phone;
                   cmd.Parameters.Add("@addre", DbType.String, 50, "addre").Value = addre;
                   cmd.Parameters.Add("@zh", DbType.String, 50, "zh").Value = zh;
                   cmd.Parameters.Add("@emial", DbType.String, 50, "emial").Value = emial;
                   cmd.Parameters.Add("@sm", DbType.String, 200, "sm").Value = sm;
                   if (cmd.ExecuteNonQuery() == 0)
                   {
                       return 0;
                   }
               }
               int sid = 0;
               // Takes the largest id in the table as the new row's id.
               string sql2 = string.Format("select max(id) as [id] FROM GHS_Table");
               using (SQLiteCommand cmd2 = new SQLiteCommand(sql2, con))
               {
                   SQLiteDataReader odr = cmd2.ExecuteReader();
                   if (!odr.HasRows)
                   {
                       odr.Close();
                       return 0;
                   }
                   // The aggregate yields one row, so the loop assigns sid once.
                   while (odr.Read())
                   {
                       sid = Convert.ToInt32(odr["id"]);
                   }
                   odr.Close();
                   return sid;
               }
           }


           catch (Exception)
           {
               return 0;
           }
       }
       /// <summary>
       /// 根据供货商名字得到供货商ID
       /// </summary>
       /// <param name="mc">供货商名字</param>
       /// <returns>供货商ID</returns>
       public int GetIdForName(string mc)
       {
           int tid = 0;
           // max(id) picks the newest supplier when several share a name. When none matches, a
           // single NULL row comes back, so HasRows is still true and the DBNull value is skipped,
           // leaving 0.
           string strCon = "select max(id) as [id] FROM GHS_Table where GHS=@mc";
           SQLiteCommand cmd = new SQLiteCommand();
           try
           {
               cmd.Connection = con;
               cmd.CommandType = CommandType.Text;
               cmd.CommandText = strCon;
               // A null name is searched as the empty string.
               cmd.Parameters.AddWithValue("@mc", mc ?? "");
               SQLiteDataReader rdr = cmd.ExecuteReader();
               if (!rdr.HasRows)
               {
                   rdr.Close();
                   return 0;
               }
               if (rdr.Read() && rdr["id"] != DBNull.Value)
               {
                   tid = Convert.ToInt32(rdr["id"]);
               }
               rdr.Close();
               return tid;
           }
           catch (Exception)
           {
               return 0;
           }
       }
       /// <summary>
       /// Finds suppliers whose phone equals mc exactly or whose name contains it, replacing the
       /// cache so the row getters then index the matches.
       /// </summary>
       public DataTable CZGhs(string  mc)
       {
           ghs_table.Clear();
           try
           {
               string strCon = "select * from GHS_Table where phone=@mc or GHS like '%' || @mc || '%'";
               SQLiteDataAdapter odda = new SQLiteDataAdapter(strCon, con);
               // With mc null or empty the pattern becomes '%%', which matches every supplier with
               // a non-null name.
               odda.SelectCommand.Parameters.AddWithValue("@mc", mc ?? "");
               odda.Fill(ghs_table);
               if (ghs_table.Rows.Count > 0)
               {
                   return ghs_table;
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
       /// 释放
       /// </summary>
       public void Dispose()
       {
              
       }
    }
}
