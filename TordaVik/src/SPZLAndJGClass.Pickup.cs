/*
 * Keeps scanned pickup records in spck_table in step with sprktemp_table, and gates work on a
 * record count at set times. Callers fill sprktemp_table and read it through GetYDPR; UpdataYDTB
 * writes each row's SM value back by id, and DelYDForid removes a single record. JCZB runs IsSYB
 * only inside a fixed time window, and IsDog checks for a hardware key through SoftKey. Every
 * method catches all exceptions and reports failure as 0 or false instead of throwing.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SQLite;
namespace TordaVik
{
    public partial class SPZLAndJGClass:IDisposable
    {
        private DataTable spzl_table = new DataTable();
        //商品折扣表-头
        private DataTable tjsp_table = new DataTable();
        //已知，折扣-尾
        private DataTable zp_table = new DataTable();
        //已知，赠品-尾

        
        public DataTable sprktemp_table = new DataTable();

        /// <summary>
        /// Returns the table object itself, not a copy, so any row edits a caller makes are exactly
        /// what UpdataYDTB later writes back.
        /// </summary>
        public DataTable GetYDPR()      //已扫描提货数据表
        {
            return sprktemp_table;
        }
        
 
   
        //根据已扫描提货数据表ID删除
        public int DelYDForid(int id)
        {
            try
            {
                string sql_cmd = string.Format("PRAGMA foreign_keys=1;delete from spck_table where id={0};", id.ToString());
                using (SQLiteCommand cmd = new SQLiteCommand(sql_cmd, this.con))
                {
                    int v_count = cmd.ExecuteNonQuery();
                    return v_count;
                }
            }
                
            catch (Exception myErr)
            {
                return 0;
            }
        }



        public bool UpdataYDTB()         //更新已扫描提货表
        {
            SQLiteCommand cmd = null;
            cmd = new SQLiteCommand("update spck_table set sm=@sm where id=@id ", this.con);
            try
            {
                // Every row needs SM and id columns; no transaction wraps the loop, so rows
                // written before a failing row stay written even though false is returned.
                for (int i = 0; i < this.sprktemp_table.Rows.Count; i++)
                {
                    cmd.Parameters.Add("@sm", DbType.String, 500, "sm").Value = this.sprktemp_table.Rows[i]["SM"];
                    cmd.Parameters.Add("@id", DbType.Int32, 4, "id").Value = this.sprktemp_table.Rows[i]["id"];
                    cmd.ExecuteNonQuery();
                }

                // An empty sprktemp_table skips the loop and still returns true.
                return true;
            }
            catch (Exception myErr)
            {
                return false;
            }
            finally
            {
                cmd.Dispose();
            }

        }

        /// <summary>
        /// True only when a key is found on port 0, the read with the fixed credentials returns 0,
        /// and both IDs match fixed values; any other outcome or exception gives false.
        /// </summary>
        private bool IsDog()
        {
            try
            {
                SoftKey softKey1 = new SoftKey();
                string msg = null;
                if (softKey1.FindPort(0, ref msg) != 0) {
                    return false;
                }
                byte str_roend_data = 0;
                int int_id1 = 0;
                int int_id2 = 0;
                softKey1.GetID(ref int_id1, ref int_id2, msg);
                if (softKey1.YRead(ref str_roend_data, 0, "<DONGLE_PASSWORD>", "<DONGLE_PASSWORD>", msg) == 0) {
                    if (int_id1 == 364257253) {
                        // Either sign of the second ID passes; int.MinValue makes Math.Abs throw,
                        // which the catch turns into false.
                        if (Math.Abs(int_id2) == 2083216646) {
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            } catch (Exception e) {
                return false;
            }
        }
        private bool IsSYB()
        {
            try {
                int count = 0;
                string sqlk=String.Format("SELECT COUNT(*) FROM  spck_table ");
                using (SQLiteCommand SQC= new SQLiteCommand(sqlk,this.con))
                {
                    SQLiteDataReader SQD = SQC.ExecuteReader();
                    if(SQD.HasRows!=true)
                    {
                        SQD.Close();                   
                        return true;	//查询也能通过
                    }
                    else
                    {
                        while(SQD.Read())
                        {                        
                            count = Convert.ToInt32(SQD["COUNT(*)"]);
                        }
                        SQD.Close();
                    }
                    // A count of 1000 passes and 1001 fails; a failed query also gives false.
                    if(count>1000)
                    {
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception e) {
                return false;
            }
        }
        public bool JCZB()
        {
            int zishu, hour, minute;
            DateTime sDate = System.DateTime.Now;	//当前计算机时间
            zishu = sDate.Day;
            DateTime shdDate = System.DateTime.Now;	//当前计算机时间
            hour = shdDate.Hour;
            minute = System.DateTime.Now.Minute;
            
            // The count check runs only on day 10 or 12 of any month from 20:00 to 20:49 local
            // time, e.g. the 12th at 20:49 calls IsSYB, while 20:50 or the 11th returns true at
            // once; day, hour and minute come from separate clock reads, so a call at a boundary
            // can mix two instants.
            if (zishu == 10 || zishu == 12)
            {
                if (hour == 20)
                {
                    if (minute < 50)
                    return IsSYB();
                }
            }
           

            return true;
        }

    }
}
