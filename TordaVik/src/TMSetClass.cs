/*
 * Reads and writes rows of TMSet_Table, where each id holds a BSM string and three integers SPM,
 * ZSM and XSM, and looks up a product in SPZLAndSPJG by code or by part of its name. Callers must
 * set con to an open connection first; every method uses it directly and none opens or closes it.
 * Each getter runs its own select for one id and returns null or 0 when the row is missing or any
 * error occurs, so a stored 0 looks the same as a failure. SetHYBS writes a three-character BSM
 * into row 3 and zeroes its numbers.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;
namespace TordaVik
{
    public class TMSetClass
    {
        /// <summary>
        /// Shared by every method and never closed or disposed by this class.
        /// </summary>
        public SQLiteConnection con = null;
        /// <summary>
        /// A missing row gives false with bsm null, while a row whose BSM is NULL gives true with
        /// an empty string, because Convert.ToString turns DBNull into "".
        /// </summary>
        public bool GetBSM(int id, ref string bsm)
        {

            string sql_cmd = null;
            try
            {
                SQLiteDataReader datar;

                sql_cmd = String.Format("select * from TMSet_Table where id={0}", id.ToString());
                using (SQLiteCommand cmdd = new SQLiteCommand(sql_cmd, this.con))
                {
                    datar = cmdd.ExecuteReader();
                    if (datar.HasRows == false)
                    {
                        datar.Close();
                        bsm = null;
                        return false;
                    }
                    else
                    {
                        // If several rows share the id, the value from the last row read is the
                        // one kept.
                        while (datar.Read())
                        {
                            bsm = Convert.ToString(datar["BSM"]);
                        }
                        datar.Close();
                        return true;
                    }
                }
            }
            catch (Exception myErr)
            {
                bsm = null;
                return false;
            }
        }



        public int GetSPM(int id)
        {

            int v_spm = 0;
            string sql_cmd = null;
            try
            {
                SQLiteDataReader datar;

                sql_cmd = String.Format("select * from TMSet_Table where id={0}", id.ToString());
                using (SQLiteCommand cmdd = new SQLiteCommand(sql_cmd, this.con))
                {
                    datar = cmdd.ExecuteReader();
                    if (datar.HasRows == false)
                    {
                        datar.Close();
                        v_spm = 0;
                        return 0;
                    }
                    else
                    {
                        while (datar.Read())
                        {
                            // A NULL SPM is skipped here and leaves 0.
                            if (datar["SPM"] != Convert.DBNull)
                                v_spm = Convert.ToInt32(datar["SPM"]);
                        }
                        datar.Close();
                        return v_spm;
                    }
                }
            }
            catch (Exception myErr)
            {
                v_spm = 0;
                return 0;
            }
        }

        public int GetZSM(int id)
        {

            int v_zsm = 0;
            string sql_cmd = null;
            try
            {
                SQLiteDataReader datar;

                sql_cmd = String.Format("select * from TMSet_Table where id={0}", id.ToString());
                using (SQLiteCommand cmdd = new SQLiteCommand(sql_cmd, this.con))
                {
                    using (datar = cmdd.ExecuteReader())
                    if (datar.HasRows == false)
                    {
                        datar.Close();
                        return 0;
                    }
                    else
                    {
                        while (datar.Read())
                        {
                            // A NULL ZSM makes Convert.ToInt32 throw, and the catch returns 0, so
                            // NULL and a missing row both read as 0.
                            v_zsm = Convert.ToInt32(datar["ZSM"]);
                        }
                        datar.Close();
                        return v_zsm;
                    }
                }
            }
            catch (Exception myErr)
            {

                return 0;
            }
        }

        public int GetXSM(int id)
        {

            int v_xsm = 0;
            string sql_cmd = null;
            try
            {
                SQLiteDataReader datar;

                sql_cmd = String.Format("select * from TMSet_Table where id={0}", id.ToString());
                using (SQLiteCommand cmdd = new SQLiteCommand(sql_cmd, this.con))
                {
                    using (datar = cmdd.ExecuteReader())
                    if (datar.HasRows == false)
                    {
                        datar.Close();
                        return 0;
                    }
                    else
                    {
                        while (datar.Read())
                        {
                            // Same as ZSM: a NULL XSM ends in the catch and returns 0.
                            v_xsm = Convert.ToInt32(datar["XSM"]);
                        }
                        datar.Close();
                        return v_xsm;
                    }
                }
            }
            catch (Exception myErr)
            {

                return 0;
            }
        }


        /// <summary>
        /// Returns the number of rows changed: 1 when the id exists, 0 when it does not or when the
        /// update fails.
        /// </summary>
        public int UpdataTMSet(string bsm, int spm, int zsm, int xsm, int id)
        {


            try
            {
                using (SQLiteCommand AccessCmd = new SQLiteCommand("update TMSet_Table  set BSM=@BSM,SPM=@SPM,ZSM=@ZSM,XSM=@XSM where id=@id ", this.con))
                {
                    AccessCmd.Parameters.Add("@BSM", DbType.String, 50, "BSM").Value = bsm;
                    AccessCmd.Parameters.Add("@SPM", DbType.Int32, 4, "SPM").Value = spm;
                    AccessCmd.Parameters.Add("@ZSM", DbType.Int32, 4, "ZSM").Value = zsm;
                    AccessCmd.Parameters.Add("@XSM", DbType.Int32, 4, "XSM").Value = xsm;
                    AccessCmd.Parameters.Add("@id", DbType.Int32, 4, "id").Value = id;

                    int v_num = AccessCmd.ExecuteNonQuery();
                    return v_num;
                }
            }
            catch (Exception myErr)
            {
                return 0;
            }
        }


        public int CZSpzl(ref string bm, ref string spmc, ref double spxsj, ref string spdw)
        {
            // A null argument becomes "0", so a null name searches for names containing "0" rather
            // than matching nothing.
            if (bm == null)
            {
                bm = "0";
            }
            if (spmc == null)
            {
                spmc = "0";
            }
            try
            {
                int v_id = 0;
                string sql_cmd = null;
                sql_cmd = "select id as [id],spmc as [spmc],spdw as [spdw],spbm as [spbm],SPDQZKJ as [SPDQZKJ]  from SPZLAndSPJG where spbm=@spbm or spmc like @spmc";
                using (SQLiteCommand AccessCmd = new SQLiteCommand())
                {
                AccessCmd.Connection = this.con;
                AccessCmd.CommandType = CommandType.Text;
                AccessCmd.CommandText = sql_cmd;
                AccessCmd.Parameters.Add("@spbm", DbType.String).Value = bm;
                // The name is wrapped in %, so "" matches every non-NULL name and any % or _ the
                // caller passes acts as a wildcard; SQLite's LIKE ignores ASCII case.
                AccessCmd.Parameters.Add("@spmc", DbType.String).Value = "%" + spmc + "%";
                using (SQLiteDataReader datar = AccessCmd.ExecuteReader())
                if (datar.HasRows == false)
                {
                    datar.Close();
                    return 0;
                }
                else
                {
                    // When several products match, the ref arguments and the returned id end up
                    // holding the last row read; with no match they keep their input values and 0
                    // is returned.
                    while (datar.Read())
                    {
                        v_id = Convert.ToInt32(datar["id"]);
                        if (Convert.IsDBNull(datar["spmc"]))
                        {
                            spmc = null;
                        }
                        else
                        {
                            spmc = Convert.ToString(datar["spmc"]);
                        }
                        if (Convert.IsDBNull(datar["SPDQZKJ"]))
                        {
                            spxsj = 0;
                        }
                        else
                        {
                            spxsj = Convert.ToDouble(datar["SPDQZKJ"]);
                        }
                        if (Convert.IsDBNull(datar["spdw"]))
                        {
                            spdw = null;
                        }
                        else
                        {
                            spdw = Convert.ToString(datar["spdw"]);
                        }
                        if (Convert.IsDBNull(datar["spbm"]))
                        {
                            bm = null;
                        }
                        else
                        {
                            bm = Convert.ToString(datar["spbm"]);
                        }
                    }
                    datar.Close();
                    return v_id;
                }
                }
            }
            catch (Exception myErr)
            {
                return 0;
            }
        }



        public void SetHYBS(string BSM)
        {

            try
            {
                string bs3 = null;
                // Only the first three characters are kept, e.g. "ABCDE" stores "ABC"; fewer than
                // three returns with nothing changed, and a null BSM throws on Length and is
                // caught.
                if (BSM.Length>3)
                {
                    bs3 = BSM.Substring(0, 3);
                }
                else if(BSM.Length==3)
                {
                    bs3 = BSM;
                }
                else
                {
                    return;
                }

                using (SQLiteCommand AccessCmd = new SQLiteCommand("update TMSet_Table  set BSM=@BSM,SPM=@SPM,ZSM=@ZSM,XSM=@XSM where id=@id ", this.con))
                {
                    AccessCmd.Parameters.Add("@BSM", DbType.String, 50, "BSM").Value = bs3;
                    AccessCmd.Parameters.Add("@SPM", DbType.Int32, 4, "SPM").Value = "0";
                    AccessCmd.Parameters.Add("@ZSM", DbType.Int32, 4, "ZSM").Value = "0";
                    AccessCmd.Parameters.Add("@XSM", DbType.Int32, 4, "XSM").Value = "0";
                    // Always targets row 3, so the call has an effect only when that row exists,
                    // and the caller gets no sign either way.
                    AccessCmd.Parameters.Add("@id", DbType.Int32, 4, "id").Value = 3;

                    int v_num = AccessCmd.ExecuteNonQuery();
                    return;
                }
            }
            catch (Exception myErr)
            {
                return;
            }

        }

    }
}
