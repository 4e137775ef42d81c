/*
 * Gives a SQLite-backed data layer for member records in HY_Table, level records in HYDL_Table and
 * a contact list in DX_TB, with balances summed from QTKF_TABLE and Excel (.xls) export and import
 * through the Jet OLE DB provider. Every method runs on the shared connection `con`, which is
 * never opened or closed here, so the caller must assign an open connection before any call. Three
 * cached DataTables carry state between calls: GetCurrentTB fills hy_table for GetSelHYid,
 * InsterDXTB and CreateExecl; GetHYDLTable fills hydl_table for the level getters by row index;
 * GetDXTB fills DX_table. Nearly every method catches every exception and returns a sentinel (0,
 * false or null) in its place, so a failed query looks the same as a missing row.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Data.OleDb;
using System.Windows.Forms;

namespace TordaVik
{
    /// <summary>
    /// Holds no state of its own beyond `con` and the three cached tables; the row-index getters
    /// only make sense after the matching fill method has run on the same instance.
    /// </summary>
    public class HYTable
    {
        /// <summary>
        /// Shared by every SQLite call in the class; none of the methods open, close or dispose it,
        /// so its lifetime and open state belong to the caller.
        /// </summary>
        public SQLiteConnection con;





        /// <summary>
        /// 根据会员卡号返回一个ID
        /// </summary>
        /// <returns>int型: 会员id</returns>
        public int GetHYTable(String hyhOrphone, ref string hykh, ref int ygh, ref String phone, ref int ydhjf, ref int zjf, ref bool zt)
        {
            // Declared outside the try so the catch can still close a reader that was opened
            // before a column conversion threw.
            SQLiteDataReader Dr = null;
            try
            {
                int hyid = 0;
                string sql = "";

                // The same @key is compared with both HYKH and Phone, so one input finds a member
                // by either card number or phone; when several rows match, the loop below keeps
                // overwriting the ref outputs and the last row read wins.
                sql = "select * from HY_Table where HYKH=@key or Phone=@key";

                using (SQLiteCommand CMDHY = new SQLiteCommand(sql, this.con))
                {
                    // A null search key is bound as an empty string, so the parameter always has a
                    // value; an empty key then matches only rows whose HYKH or Phone is the empty
                    // string.
                    CMDHY.Parameters.AddWithValue("@key", hyhOrphone ?? "");
                    Dr = CMDHY.ExecuteReader();

                    // With no match the method returns 0 and leaves every ref argument exactly as
                    // the caller passed it.
                    if (!Dr.HasRows)
                    {
                        Dr.Close();
                        return 0;
                    }
                    while (Dr.Read())
                    {
                        hykh = Convert.ToString(Dr["HYKH"]);
                        // Convert.ToInt32 and Convert.ToBoolean throw on a NULL column; the catch
                        // then returns 0, but ref arguments assigned earlier in this loop keep
                        // their new values.
                        ygh = Convert.ToInt32(Dr["yg_id"]);
                        phone = Convert.ToString(Dr["Phone"]);
                        ydhjf = Convert.ToInt32(Dr["YDHJF"]);
                        zjf = Convert.ToInt32(Dr["ZJF"]);
                        zt = Convert.ToBoolean(Dr["ZT"]);


                        hyid = Convert.ToInt32(Dr["id"]);
                    }
                    Dr.Close();
                    // Returns the id of the last matching row; callers treat 0 as not found, so a
                    // row whose id is 0 cannot be told apart from a miss.
                    return hyid;
                }
            }
            catch (System.Exception)
            {
                if (Dr != null) Dr.Close();
                return 0;
            }
        }


        /// <summary>
        /// 根据会员id设置总积分
        /// </summary>
        /// <returns>bool: 成功返回true,失败返回false</returns>
        public bool SetZJF(int id, int zjf)
        {
            try
            {
                // Overwrites ZJF with the given value rather than adding to it; to add points,
                // read the current total with GetHYZJF first and pass the sum.
                SQLiteCommand SQLupdate = new SQLiteCommand("update HY_Table set ZJF=@ZJF where id=@id ", this.con);
                SQLupdate.Parameters.Add("@ZJF", DbType.Int32, 4, "ZJF").Value = zjf;
                SQLupdate.Parameters.Add("@id", DbType.Int32, 4, "id").Value = id;

                SQLupdate.ExecuteNonQuery();
                // Returns true whenever the statement runs, even if no row has that id, because
                // the affected-row count is not checked.
                return true;

            }
            catch (System.Exception)
            {

                return false;
            }
        }

        /// <summary>
        /// 根据会员id设置已兑换积分
        /// </summary>
        /// <returns>bool: 成功返回true,失败返回false</returns>
        public bool SetYDHJF(int id, int zjf)
        {
            try
            {
                // The parameter named zjf carries the value written to YDHJF; like SetZJF it
                // replaces the stored value and returns true even when no row matched.
                SQLiteCommand SQLupdate = new SQLiteCommand("update HY_Table set YDHJF=@YDHJF where id=@id ", this.con);
                SQLupdate.Parameters.Add("@YDHJF", DbType.Int32, 4, "YDHJF").Value = zjf;
                SQLupdate.Parameters.Add("@id", DbType.Int32, 4, "id").Value = id;

                SQLupdate.ExecuteNonQuery();
                return true;

            }
            catch (System.Exception)
            {

                return false;
            }

        }
        /// <summary>
        /// 根据会员id设置消费次数
        /// </summary>
        /// <returns>bool: 成功返回true,失败返回false</returns>
        public bool SetXFCS(int id, int xfcs)
        {
            try
            {
                // Replaces XFCS outright, so a caller counting visits must read the old value with
                // GetHYXFCS, add one and pass the result.
                SQLiteCommand SQLupdate = new SQLiteCommand("update HY_Table set XFCS=@XFCS where id=@id ", this.con);
                SQLupdate.Parameters.Add("@XFCS", DbType.Int32, 4, "XFCS").Value = xfcs;
                SQLupdate.Parameters.Add("@id", DbType.Int32, 4, "id").Value = id;

                SQLupdate.ExecuteNonQuery();
                return true;

            }
            catch (System.Exception)
            {

                return false;
            }


        }


        /// <summary>
        /// 根据会员ID返还一个结构体
        /// </summary>
        /// <ref >会员卡号 yg 电话 地址 生日 姓名ZK KDL YDHJF ZJF ZT 注意：ygh以后会弃用</ref>
        public int GetHYStruct(int id, ref String hykh, ref int yg_id, ref String phone, ref String address, ref String sr, ref String name, ref double zk, ref int kdl, ref int ydhjf, ref int zjf, ref bool zt)
        {
            // An id of 0 is rejected before any query, matching the 0 used elsewhere in the class
            // for not found.
            if (id == 0) return 0;
            try
            {
                SQLiteDataReader Dr;
                string sql = "";

                // id is an int, so the formatted SQL text can only ever hold a number; the same
                // select-by-id pattern is repeated by each single-column getter below.
                sql = string.Format("select * from HY_Table where id={0}", id.ToString());
                using (SQLiteCommand CMDHY = new SQLiteCommand(sql, this.con))
                {
                    Dr = CMDHY.ExecuteReader();

                    if (!Dr.HasRows)
                    {
                        Dr.Close();
                        return 0;
                    }
                    while (Dr.Read())
                    {
                        hykh = Convert.ToString(Dr["HYKH"]);
                        yg_id = Convert.ToInt32(Dr["yg_id"]);
                        phone = Convert.ToString(Dr["Phone"]);
                        address = Convert.ToString(Dr["address"]);
                        sr = Convert.ToString(Dr["SR"]);
                        name = Convert.ToString(Dr["name"]);
                        // ZK is read as a double and KDL as the level id (not the level name that
                        // GetHYKDL returns); a NULL in any of these columns throws and the method
                        // returns 0.
                        zk = Convert.ToDouble(Dr["ZK"]);
                        kdl = Convert.ToInt32(Dr["KDL"]);
                        ydhjf = Convert.ToInt32(Dr["YDHJF"]);
                        zjf = Convert.ToInt32(Dr["ZJF"]);
                        zt = Convert.ToBoolean(Dr["ZT"]);

                    }
                    Dr.Close();
                    // Returns the id that was passed in, not one read from the row, so a non-zero
                    // result only confirms the row exists.
                    return id;
                }
            }
            catch (System.Exception)
            {
                return 0;
            }
        }


        /// <summary>
        /// 根据会员ID返还会员卡号
        /// </summary>
        /// <returns>内存分配错误返回null</returns>
        public String GetHYKH(int id)
        {
            // Returns null both for id 0, for a missing row and for any query failure; a NULL HYKH
            // column comes back as an empty string because Convert.ToString turns DBNull into "".
            if (id == 0) return null;
            SQLiteDataReader Dr;
            string hykh = null;
            try
            {
                string sql = "";

                sql = string.Format("select * from HY_Table where id={0}", id.ToString());
                using (SQLiteCommand CMDHY = new SQLiteCommand(sql, this.con))
                {
                    Dr = CMDHY.ExecuteReader();

                    if (!Dr.HasRows)
                    {
                        Dr.Close();
                        hykh = null;
                        return hykh;
                    }
                    while (Dr.Read())
                    {
                        hykh = Convert.ToString(Dr["HYKH"]);
                    }
                    Dr.Close();
                    return hykh;
                }
            }
            catch (System.Exception)
            {
                hykh = null;
                return hykh;
            }
        }

        /// <summary>
        /// 根据会员ID返还员工的HID
        /// </summary>
        /// <returns>内存分配错误返回0</returns>
        public int Getygh(int id)
        {
            // Reads yg_id for the member; 0 stands for id 0, no row, a NULL column or an error
            // alike.
            if (id == 0) return 0;
            int hykh = 0;
            try
            {

                SQLiteDataReader Dr;
                string sql = "";

                sql = string.Format("select * from HY_Table where id={0}", id.ToString());
                using (SQLiteCommand CMDHY = new SQLiteCommand(sql, this.con))
                {
                    Dr = CMDHY.ExecuteReader();

                    if (!Dr.HasRows)
                    {
                        Dr.Close();
                        return 0;
                    }
                    while (Dr.Read())
                    {
                        hykh = Convert.ToInt32(Dr["yg_id"]);
                    }
                    Dr.Close();
                    return hykh;
                }
            }
            catch (System.Exception)
            {
                return 0;
            }
        }


        /// <summary>
        /// 根据会员ID返还会员电话
        /// </summary>
        /// <returns>内存分配错误返回null</returns>
        public String GetHYPhone(int id)
        {
            // Same pattern as GetHYKH but for the Phone column; null means no row or an error, ""
            // means the column itself is NULL.
            if (id == 0) return null;
            SQLiteDataReader Dr;
            string Phone = null;
            try
            {
                string sql = "";

                sql = string.Format("select * from HY_Table where id={0}", id.ToString());
                using (SQLiteCommand CMDHY = new SQLiteCommand(sql, this.con))
                {
                    Dr = CMDHY.ExecuteReader();

                    if (!Dr.HasRows)
                    {
                        Dr.Close();
                        Phone = null;
                        return Phone;
                    }
                    while (Dr.Read())
                    {
                        Phone = Convert.ToString(Dr["Phone"]);
                    }
                    Dr.Close();
                    return Phone;
                }
            }
            catch (System.Exception)
            {
                Phone = null;
                return Phone;
            }
        }

        /// <summary>
        /// 根据会员ID返还开卡日期
        /// </summary>
        /// <returns>内存分配错误返回null</returns>
        public String GetHYStartTime(int id)
        {
            if (id == 0) return null;
            SQLiteDataReader Dr;
            string sql = null;
            try
            {


                // The local named sql is reused to hold the formatted date that is returned.
                sql = string.Format("select * from HY_Table where id={0}", id.ToString());
                using (SQLiteCommand CMDHY = new SQLiteCommand(sql, this.con))
                {
                    Dr = CMDHY.ExecuteReader();

                    if (!Dr.HasRows)
                    {
                        Dr.Close();
                        sql = null;
                        return sql;
                    }
                    while (Dr.Read())
                    {
                        // ToShortDateString formats with the current thread culture, so the
                        // returned text differs between machines; a NULL StartTime makes
                        // Convert.ToDateTime return DateTime.MinValue rather than throw.
                        sql = Convert.ToDateTime(Dr["StartTime"]).ToShortDateString();
                    }
                    Dr.Close();
                    return sql;
                }
            }
            catch (System.Exception)
            {
                sql = null;
                return sql;
            }
        }

        /// <summary>
        /// 根据会员ID返还姓名
        /// </summary>
        /// <returns>内存分配错误返回null</returns>
        public String GetHYName(int id)
        {
            // Reads the name column for one member; null means id 0, no row or an error.
            if (id == 0) return null;
            SQLiteDataReader Dr;
            string name = null;
            try
            {
                string sql = "";

                sql = string.Format("select * from HY_Table where id={0}", id.ToString());
                using (SQLiteCommand CMDHY = new SQLiteCommand(sql, this.con))
                {
                    Dr = CMDHY.ExecuteReader();

                    if (!Dr.HasRows)
                    {
                        Dr.Close();
                        name = null;
                        return name;
                    }
                    while (Dr.Read())
                    {
                        name = Convert.ToString(Dr["name"]);
                    }
                    Dr.Close();
                    return name;
                }
            }
            catch (System.Exception)
            {
                name = null;
                return name;
            }
        }

        /// <summary>
        /// 根据会员ID返还生日
        /// </summary>
        /// <returns>内存分配错误返回null</returns>
        public String GetHYSR(int id)
        {
            // Reads SR as text without parsing it as a date, so whatever string was stored by
            // InsertHY or Updata is returned as is.
            if (id == 0) return null;
            SQLiteDataReader Dr;
            string name = null;
            try
            {
                string sql = "";

                sql = string.Format("select * from HY_Table where id={0}", id.ToString());
                using (SQLiteCommand CMDHY = new SQLiteCommand(sql, this.con))
                {
                    Dr = CMDHY.ExecuteReader();

                    if (!Dr.HasRows)
                    {
                        Dr.Close();
                        name = null;
                        return name;
                    }
                    while (Dr.Read())
                    {
                        name = Convert.ToString(Dr["SR"]);
                    }
                    Dr.Close();
                    return name;
                }
            }
            catch (System.Exception)
            {
                name = null;
                return name;
            }
        }
        /// <summary>
        /// 根据会员ID返还地址
        /// </summary>
        /// <returns>内存分配错误返回null</returns>
        public String GetHYDZ(int id)
        {
            // Reads the address column; same null rules as the other string getters.
            if (id == 0) return null;
            SQLiteDataReader Dr;
            string name = null;
            try
            {
                string sql = "";

                sql = string.Format("select * from HY_Table where id={0}", id.ToString());
                using (SQLiteCommand CMDHY = new SQLiteCommand(sql, this.con))
                {
                    Dr = CMDHY.ExecuteReader();

                    if (!Dr.HasRows)
                    {
                        Dr.Close();
                        name = null;
                        return name;
                    }
                    while (Dr.Read())
                    {
                        name = Convert.ToString(Dr["address"]);
                    }
                    Dr.Close();
                    return name;
                }
            }
            catch (System.Exception)
            {
                name = null;
                return name;
            }
        }
        /// <summary>
        /// 根据会员ID返还说明
        /// </summary>
        /// <returns>内存分配错误返回null</returns>
        public String GetHYSM(int id)
        {
            // Reads SM, the free-text column written by InsertHY and Updata.
            if (id == 0) return null;
            SQLiteDataReader Dr;
            string name = null;
            try
            {
                string sql = "";

                sql = string.Format("select * from HY_Table where id={0}", id.ToString());
                using (SQLiteCommand CMDHY = new SQLiteCommand(sql, this.con))
                {
                    Dr = CMDHY.ExecuteReader();

                    if (!Dr.HasRows)
                    {
                        Dr.Close();
                        name = null;
                        return name;
                    }
                    while (Dr.Read())
                    {
                        name = Convert.ToString(Dr["SM"]);
                    }
                    Dr.Close();
                    return name;
                }
            }
            catch (System.Exception)
            {
                name = null;
                return name;
            }
        }

        /// <summary>
        /// 根据会员ID返还已兑换积分
        /// </summary>
        /// <returns>内存分配错误返回0</returns>
        public int GetHYYDHJF(int id)
        {
            // Reads YDHJF; the available amount shown by GetCurrentTB is ZJF minus this value.
            if (id == 0) return 0;
            int JF = 0;
            try
            {
                SQLiteDataReader Dr;
                string sql = "";

                sql = string.Format("select * from HY_Table where id={0}", id.ToString());
                using (SQLiteCommand CMDHY = new SQLiteCommand(sql, this.con))
                {
                    Dr = CMDHY.ExecuteReader();
                    if (!Dr.HasRows)
                    {
                        Dr.Close();
                        return 0;
                    }
                    while (Dr.Read())
                    {
                        JF = Convert.ToInt32(Dr["YDHJF"]);
                    }
                    Dr.Close();
                    return JF;
                }
            }
            catch (System.Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 根据会员ID返还总积分
        /// </summary>
        /// <returns>内存分配错误返回0</returns>
        public int GetHYZJF(int id)
        {
            // Reads ZJF; 0 covers id 0, no row, a NULL column and any error.
            if (id == 0) return 0;
            int JF = 0;
            try
            {
                SQLiteDataReader Dr;
                string sql = "";

                sql = string.Format("select * from HY_Table where id={0}", id.ToString());
                using (SQLiteCommand CMDHY = new SQLiteCommand(sql, this.con))
                {
                    Dr = CMDHY.ExecuteReader();

                    if (!Dr.HasRows)
                    {
                        Dr.Close();
                        return 0;
                    }
                    while (Dr.Read())
                    {
                        JF = Convert.ToInt32(Dr["ZJF"]);
                    }
                    Dr.Close();
                    return JF;
                }
            }
            catch (System.Exception)
            {
                return 0;
            }
        }


        /// <summary>
        /// 根据会员ID返还会员卡状态
        /// </summary>
        public bool GetHYZT(int id)
        {
            // Reads ZT as a bool; false is returned for every failure, so a missing member reads
            // the same as one whose ZT is false.
            if (id == 0) return false;
            SQLiteDataReader Dr;
            bool zt = false;
            try
            {
                string sql = "";

                sql = string.Format("select * from HY_Table where id={0}", id.ToString());
                using (SQLiteCommand CMDHY = new SQLiteCommand(sql, this.con))
                {
                    Dr = CMDHY.ExecuteReader();

                    if (!Dr.HasRows)
                    {
                        Dr.Close();
                        return false;
                    }
                    while (Dr.Read())
                    {
                        zt = Convert.ToBoolean(Dr["ZT"]);
                    }
                    Dr.Close();
                    return zt;
                }
            }
            catch (System.Exception)
            {
                return false;
            }
        }



        /// <summary>
        /// 根据会员ID返还会员卡等级
        /// </summary>
        /// <returns>内存分配错误返回NULL</returns>
        public String GetHYKDL(int id)
        {
            // Unlike the other getters this returns the level name, not the stored KDL id.
            if (id == 0) return null;
            SQLiteDataReader Dr;
            string kdl = null;
            try
            {
                string sql = "";

            // The correlated subquery looks up dlmc in HYDL_Table for the member's KDL; if no
            // level has that id the result is NULL, and Convert.ToString then returns "", not
            // null.
            sql = string.Format("select (select dlmc from HYDL_Table where HYDL_Table.id=HY_Table.KDL) as [KDL] from HY_Table where id={0}", id.ToString());
                using (SQLiteCommand CMDHY = new SQLiteCommand(sql, this.con))
                {
                    Dr = CMDHY.ExecuteReader();

                    if (!Dr.HasRows)
                    {
                        Dr.Close();
                        kdl = null;
                        return kdl;
                    }
                    while (Dr.Read())
                    {
                        kdl = Convert.ToString(Dr["KDL"]);
                    }
                    Dr.Close();
                    return kdl;
                }
                }
                catch (System.Exception)
                {
                    kdl = null;
                    return kdl;
            }
        }

        /// <summary>
        /// 根据会员ID返还会员卡打折比例
        /// </summary>
        /// <returns>内存分配错误返回0</returns>
        public double GetHYZK(int id)
        {
            // Reads the member's own ZK copy; it changes when HYZKUpdate, Updata or InsertHY
            // writes it, not when the level itself is edited.
            if (id == 0) return 0;
            SQLiteDataReader Dr;
            double zk = 0;
            try
            {
                string sql = "";

                sql = string.Format("select * from HY_Table where id={0}", id.ToString());
                using (SQLiteCommand CMDHY = new SQLiteCommand(sql, this.con))
                {
                    Dr = CMDHY.ExecuteReader();

                    if (!Dr.HasRows)
                    {
                        Dr.Close();
                        return 0;
                    }
                    while (Dr.Read())
                    {
                        zk = Convert.ToDouble(Dr["ZK"]);
                    }
                    Dr.Close();
                    return zk;
                }
            }
            catch (System.Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 根据会员ID返还会员卡充值余额
        /// </summary>
        /// <returns>内存分配错误返回0</returns>
        public double GetHYCZ(int id)
        {
            // The balance is not stored on HY_Table; it is summed from every QTKF_TABLE row for
            // this member.
            if (id == 0) return 0;
            SQLiteDataReader Dr;
            double cz = 0;
            try
            {
                string sql = "";

                sql = string.Format("SELECT sum(czje) as CZ from QTKF_TABLE where QTKF_TABLE.hy_id={0}", id.ToString());
                using (SQLiteCommand CMDHY = new SQLiteCommand(sql, this.con))
                {
                    Dr = CMDHY.ExecuteReader();

                    if (!Dr.HasRows)
                    {
                        Dr.Close();
                        return 0;
                    }
                    while (Dr.Read())
                    {
                        cz = Convert.ToDouble(Dr["CZ"]);
                    }
                    Dr.Close();
                    return cz;
                }
            }
            catch (System.Exception)
            {
                return 0;
            }
        }


        /// <summary>
        /// 根据会员ID返还会员消费次数
        /// </summary>
        /// <returns>内存分配错误返回0</returns>
        public int GetHYXFCS(int id)
        {
            // Reads XFCS, which InsertHY starts at 0 and only SetXFCS changes.
            if (id == 0) return 0;
            SQLiteDataReader Dr;
            int xfcs = 0;
            try
            {
                string sql = "";

                sql = string.Format("select * from HY_Table where id={0}", id.ToString());
                using (SQLiteCommand CMDHY = new SQLiteCommand(sql, this.con))
                {
                    Dr = CMDHY.ExecuteReader();

                    if (!Dr.HasRows)
                    {
                        Dr.Close();
                        return 0;
                    }
                    while (Dr.Read())
                    {
                        xfcs = Convert.ToInt32(Dr["XFCS"]);
                    }
                    Dr.Close();
                    return xfcs;
                }
            }
            catch (System.Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 根据会员卡号、电话或姓名返还会员ID
        /// </summary>
        /// <returns>内存分配错误返回0</returns>
        public int GetHYid(string hykh)
        {
            try
            {
                SQLiteDataReader Dr;
                int hyid = 0;
                string sql = "";

        // Matches HYKH or Phone exactly, or any name containing the key, built with SQLite's ||
        // concatenation; LIKE ignores ASCII case. An empty key makes the pattern '%%', which
        // matches every non-NULL name, and the loop returns the id of the last matching row.
        sql = "select id from HY_Table where HYKH=@key or Phone=@key or name like '%' || @key || '%'";

                using (SQLiteCommand CMDHY = new SQLiteCommand(sql, this.con))
                {
                    // A null key is bound as "", which through the LIKE branch matches every
                    // member with a name.
                    CMDHY.Parameters.AddWithValue("@key", hykh ?? "");
                    Dr = CMDHY.ExecuteReader();

                    if (!Dr.HasRows)
                    {
                        Dr.Close();
                        return 0;
                    }
                    while (Dr.Read())
                    {
                        hyid = Convert.ToInt32(Dr["id"]);
                    }
        Dr.Close();
                    return hyid;
                }
            }
            catch (System.Exception)
            {
                return 0;
            }
        }


        /// <summary>
        /// 插入一条会员卡信息
        /// </summary>
        /// <param name="ygid">=0 管理员卡｜＞0 普通卡</param>
        ///<returns>成功 1, 失败 0</returns>
        public int InsertHY(string hykh, string name, string addree, int ygid, string phone, string sr, string sm, double zk, int kdl, bool zt, int zjf)
        {
            try
            {
                // Returns only 1 or 0, not the new id; callers that need the id call GetNewHYid
                // right after this insert on the same connection.
                using (SQLiteCommand SQLinsert = new SQLiteCommand("INSERT INTO HY_Table (HYKH,StartTime,ZT,Phone,address,name,ZJF,YDHJF,SR,SM,XFCS,ZK,KDL,yg_id) VALUES (@HYKH,@StartTime,@ZT,@Phone,@address,@name,@ZJF,@YDHJF,@SR,@SM,@XFCS,@ZK,@KDL,@yg_id)", this.con))
                {

                    // Each parameter's fourth argument names a source column, which only matters
                    // for DataAdapter updates; here every value is set directly.
                    SQLinsert.Parameters.Add("@HYKH", DbType.String, 50, "HYKH").Value = hykh;
                    // The date is bound as yyyy-MM-dd and stored as "yyyy-MM-dd 00:00:00" text, with
                    // no time of day. StartTime records the day the card was created.
                    SQLinsert.Parameters.Add("@StartTime", DbType.DateTime, 4, "StartTime").Value = DateTime.Now.ToString("yyyy-MM-dd");
                    // ZT is stored from the caller's bool, while the two counters below always
                    // start at zero for a new card.
                    SQLinsert.Parameters.Add("@ZT", DbType.Boolean, 1, "ZT").Value = zt;
                    SQLinsert.Parameters.Add("@Phone", DbType.String, 50, "Phone").Value = phone;
                    SQLinsert.Parameters.Add("@address", DbType.String, 50, "address").Value = addree;
                    SQLinsert.Parameters.Add("@name", DbType.String, 50, "name").Value = name;
                    SQLinsert.Parameters.Add("@ZJF", DbType.Int32, 4, "ZJF").Value = zjf;
                    // YDHJF starts at 0, so all of zjf is available straight away (ZJF - YDHJF =
                    // zjf).
                    SQLinsert.Parameters.Add("@YDHJF", DbType.Int32, 4, "YDHJF").Value = 0;
                    SQLinsert.Parameters.Add("@SR", DbType.String, 50, "SR").Value = sr;
                    SQLinsert.Parameters.Add("@SM", DbType.String, 50, "SM").Value = sm;
                    // XFCS starts at 0; it is not an argument of this method.
                    SQLinsert.Parameters.Add("@XFCS", DbType.Int32, 4, "XFCS").Value = 0;
                    SQLinsert.Parameters.Add("@ZK", DbType.Double, 8, "ZK").Value = zk;
                    SQLinsert.Parameters.Add("@KDL", DbType.Int32, 4, "KDL").Value = kdl;
                    // The doc comment above treats 0 as one card kind and positive values as
                    // another; the value is stored without any check.
                    SQLinsert.Parameters.Add("@yg_id", DbType.Int32, 4, "yg_id").Value = ygid;


                    // ExecuteNonQuery returns the number of rows inserted, so 0 means nothing was
                    // written and any exception also ends in 0.
                    if (SQLinsert.ExecuteNonQuery() == 0)
                    {
                        return 0;
                    }
                    else
                    {
                        return 1;
                    }

                }
            }
            catch (System.Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 返还最新插入的会员ＩＤ
        /// </summary>
        ///<returns>成功 id, 失败 0</returns>
        public int GetNewHYid()
        {
            int hyid = 0;
            // Takes the highest id rather than the id of this connection's last insert, so it
            // names the newest row only while ids keep growing and no other writer inserts in
            // between.
            SQLiteCommand cmd = new SQLiteCommand("select max(id) as [id] FROM HY_Table");
            SQLiteDataReader dr = null;
            try
            {
                cmd.Connection = con;
                cmd.CommandType = System.Data.CommandType.Text;
                // max(id) always yields one row; on an empty table its value is NULL,
                // Convert.ToInt32 throws, and the catch returns 0.
                dr = cmd.ExecuteReader();
                if (!dr.HasRows)
                {
                    dr.Close();
                    return 0;
                }
                else
                {
                    if (dr.Read())
                    {
                        hyid = Convert.ToInt32(dr["id"]);
                    }
                    dr.Close();
                    return hyid;
                }
            }
            catch (System.Exception)
            {
                return 0;
            }
            finally
            {
                // Runs after every return above as well, so the reader may be closed a second time
                // and the command is always disposed.
                if (dr != null) dr.Close();
                cmd.Dispose();
            }
        }






        /// <summary>
        /// 返还HY_table 
        /// </summary>
        ///<returns> 失败 null</returns>
        private DataTable hy_table = new System.Data.DataTable();
        /// <summary>
        /// Reuses one DataTable instance: each call clears and refills it and returns the same
        /// object, so a reference kept from an earlier call shows the new rows.
        /// </summary>
        public DataTable GetCurrentTB(string hykh)
        {
            // Clear removes rows but keeps the columns from the first fill, so the schema of the
            // first query persists across calls.
            hy_table.Clear();
            try
            {
                string sql = null;
                // A null, empty or all-space key selects every member; anything else applies the
                // same search as GetHYid.
                if (hykh == null || hykh.Trim().Length == 0)
                {
                    // KYJF is computed as ZJF - YDHJF (ZJF 120 and YDHJF 30 give 90), KDL is
                    // replaced by the level name, and CZ is the QTKF_TABLE sum, NULL for members
                    // with no rows there.
                    sql = string.Format("Select a.[id],[HYKH],[StartTime],[ZT],[Phone],[address],[name],[ZJF],[ZJF]-[YDHJF] as [KYJF],[SR],[ZJF] ,[SM],[XFCS],[ZK],(select dlmc from HYDL_Table where HYDL_Table.id=a.KDL) as [KDL] ,(SELECT sum(QTKF_TABLE.[czje]) from QTKF_TABLE where QTKF_TABLE.[hy_id]=a.[id]) as [CZ] From [HY_Table]  as a ");
                }
                else
                {
                    // The filtered query uses @key with exact HYKH/Phone matches and a substring
                    // match on name, so one entry can return many rows.
                    sql = "Select a.[id],[HYKH],[StartTime],[ZT],[Phone],[address],[name],[ZJF]-[YDHJF] as [KYJF],[SR],[ZJF] ,[SM],[XFCS],[ZK],(select dlmc from HYDL_Table where HYDL_Table.id=a.KDL) as [KDL]  ,(SELECT sum(QTKF_TABLE.[czje]) from QTKF_TABLE where QTKF_TABLE.[hy_id]=a.[id]) as [CZ] From [HY_Table]  as a where HYKH=@key or Phone=@key or name like '%' || @key || '%'";
                }



                SQLiteDataAdapter Da = new SQLiteDataAdapter(sql, this.con);
                // The parameter is bound only in the branch whose SQL contains @key; the
                // unfiltered query has no placeholder.
                if (hykh != null && hykh.Trim().Length != 0)
                {
                    Da.SelectCommand.Parameters.AddWithValue("@key", hykh);
                }
                // Fill opens and closes the connection itself only if it is closed; with `con`
                // already open it leaves it open.
                Da.Fill(hy_table);

                return hy_table;
            }
            catch (System.Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// 根据hy_table table作为参数，返回id
        /// </summary>
        ///<returns> 失败 0</returns>
        public int GetSelHYid(int selrow)
        {
            // selrow is a row index into hy_table as last filled by GetCurrentTB; an index at or
            // past the row count returns 0.
            if (hy_table.Rows.Count <= selrow)
                return 0;
            // Rows in the Deleted or Detached state have no readable current values, so 0 is
            // returned for them instead of reading id.
            if (hy_table.Rows[selrow].RowState == DataRowState.Deleted || hy_table.Rows[selrow].RowState == DataRowState.Detached)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(hy_table.Rows[selrow]["id"]);
            }
        }

        /// <summary>
        /// 修改现有一条会员卡记录
        /// </summary>
        ///<returns> 失败 0,成功 1</returns>
        public int Updata(int id, string hykh, string phone, string address, string sr, string name, double zk, int kdl, int ydhjf, int zjf, bool zt, string sm)
        {

            try
            {
                // Writes every editable column at once, so callers must pass current values for
                // fields they do not mean to change; ifnull keeps any StartTime already stored.
                using (SQLiteCommand SQLupdata = new SQLiteCommand("update HY_Table set HYKH=@HYKH,StartTime=ifnull(StartTime,@StartTime),ZT=@ZT,Phone=@Phone,address=@address,name=@name,ZJF=@ZJF,YDHJF=@YDHJF,SR=@SR,SM=@SM,ZK=@ZK,KDL=@KDL  where id=@id ", this.con))
                {
                    SQLupdata.Parameters.Add("@HYKH", DbType.String, 50, "HYKH").Value = hykh;
                    // StartTime gets today's date only when it is empty, so the card-creation date
                    // survives an update. XFCS and yg_id are not touched here.
                    SQLupdata.Parameters.Add("@StartTime", DbType.DateTime, 4, "StartTime").Value = DateTime.Now.ToString("yyyy-MM-dd");
                    SQLupdata.Parameters.Add("@ZT", DbType.Boolean, 1, "ZT").Value = zt;
                    SQLupdata.Parameters.Add("@Phone", DbType.String, 50, "Phone").Value = phone;
                    SQLupdata.Parameters.Add("@address", DbType.String, 50, "address").Value = address;
                    SQLupdata.Parameters.Add("@name", DbType.String, 50, "name").Value = name;
                    SQLupdata.Parameters.Add("@ZJF", DbType.Int32, 4, "ZJF").Value = zjf;
                    SQLupdata.Parameters.Add("@YDHJF", DbType.Int32, 4, "YDHJF").Value = ydhjf;
                    SQLupdata.Parameters.Add("@SR", DbType.String, 50, "SR").Value = sr;
                    SQLupdata.Parameters.Add("@SM", DbType.String, 50, "SM").Value = sm;
                    SQLupdata.Parameters.Add("@ZK", DbType.Double, 8, "ZK").Value = zk;
                    SQLupdata.Parameters.Add("@KDL", DbType.Int32, 4, "KDL").Value = kdl;
                    SQLupdata.Parameters.Add("@id", DbType.Int32, 4, "id").Value = id;

                    // The affected-row count is returned as is: 1 when the id exists, 0 when it
                    // does not or when an error is caught.
                    int isOk = SQLupdata.ExecuteNonQuery();
                    return isOk;

                }
            }
            catch (System.Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 删除现有一条会员卡记录
        /// </summary>
        ///<returns> 失败 0,成功 非0</returns>
        public int DelHY(int id)
        {

            try
            {
                string sql = string.Format("PRAGMA foreign_keys=1;delete from HY_Table where id={0};", id.ToString());

                SQLiteCommand SQLdelete = new SQLiteCommand(sql, this.con);
                // Returns the number of deleted rows, so 0 means either no member with that id or
                // a failure.
                int isOk = SQLdelete.ExecuteNonQuery();
                return isOk;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }







        public double GetCZJE()
        {
            try
            {
                return 0;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// 生成Execl,文件名是ExeclFileName
        /// </summary>
        ///<returns> 失败 false,成功 true</returns>
        public bool CreateExecl(string ExeclFileName)
        {
            // Exports hy_table as last filled by GetCurrentTB, so the sheet holds exactly the rows
            // of the last search; call GetCurrentTB first.
            DataTable tb = hy_table;
            int tblCnt = tb.Rows.Count;
            OleDbParameter[] _parameters = new OleDbParameter[12];
            // Jet 4.0 with Extended Properties 'Excel 8.0' reads and writes the .xls workbook
            // format; the file is created if it does not exist.
            string ConnStr = "Provider=Microsoft.Jet.Oledb.4.0;Data Source=" + ExeclFileName + "; Extended Properties='Excel 8.0'";
            OleDbConnection Conn = new OleDbConnection(ConnStr);
            OleDbCommand Cmd = new OleDbCommand();
            Cmd.Connection = Conn;
            try
            {
                Conn.Open();

                // Creates a worksheet named Sheet1 with twelve typed columns; any failure here or
                // later closes the connection and returns false.
                Cmd.CommandText = "CREATE   TABLE   [Sheet1] (序号   Integer,卡号   varchar(20),卡类型  varchar(20),姓名 varchar(20),电话 varchar(20) ,地址 varchar(20),消费次数 Integer,总积分 Integer,可用积分 Integer,充值余额 Float,办卡时间 Date, 生日  varchar(20))";
                Cmd.ExecuteNonQuery();

                // OLE DB uses positional ? placeholders, so parameters are matched by the order
                // they are added, not by their names; the twelve Add calls below must stay in the
                // column order of this INSERT.
                Cmd.CommandText = "INSERT   INTO   [Sheet1] (序号,卡号,卡类型,姓名,电话,地址,消费次数,总积分,可用积分,充值余额,办卡时间,生日) VALUES (?,?,?,?,?,?,?,?,?,?,?,?)";

                _parameters[0] = new OleDbParameter("@序号", SqlDbType.Int);
                Cmd.Parameters.Add(_parameters[0]);

                _parameters[1] = new OleDbParameter("@卡号", OleDbType.VarChar);
                Cmd.Parameters.Add(_parameters[1]);

                _parameters[2] = new OleDbParameter("@卡类型", OleDbType.VarChar);
                Cmd.Parameters.Add(_parameters[2]);

                _parameters[3] = new OleDbParameter("@姓名", OleDbType.VarChar);
                Cmd.Parameters.Add(_parameters[3]);

                _parameters[4] = new OleDbParameter("@电话", OleDbType.VarChar);
                Cmd.Parameters.Add(_parameters[4]);


                _parameters[5] = new OleDbParameter("@地址", OleDbType.VarChar);
                Cmd.Parameters.Add(_parameters[5]);

                _parameters[6] = new OleDbParameter("@消费次数", OleDbType.Integer);
                Cmd.Parameters.Add(_parameters[6]);

                _parameters[7] = new OleDbParameter("@总积分", OleDbType.Integer);
                Cmd.Parameters.Add(_parameters[7]);

                _parameters[8] = new OleDbParameter("@可用积分", OleDbType.Integer);
                Cmd.Parameters.Add(_parameters[8]);

                _parameters[9] = new OleDbParameter("@充值余额", OleDbType.Double);
                Cmd.Parameters.Add(_parameters[9]);

                _parameters[10] = new OleDbParameter("@办卡时间", OleDbType.Date);
                Cmd.Parameters.Add(_parameters[10]);

                _parameters[11] = new OleDbParameter("@生日", OleDbType.VarChar);
                Cmd.Parameters.Add(_parameters[11]);

                double czje = 0;
                // One INSERT runs per hy_table row, reusing the same command and parameter objects
                // with new values each time.
                for (int i = 0; i < tblCnt; i++)
                {
                    // The first column is a 1-based running number, so three rows are numbered 1,
                    // 2 and 3.
                    _parameters[0].Value = i + 1;

                    // NULL text columns are written as database NULLs, leaving the cell empty.
                    if (Convert.IsDBNull(tb.Rows[i]["HYKH"]))
                    {
                        _parameters[1].Value = Convert.DBNull;
                    }
                    else
                    {
                        _parameters[1].Value = Convert.ToString(tb.Rows[i]["HYKH"]);
                    }
                    if (Convert.IsDBNull(tb.Rows[i]["KDL"]))
                    {
                        _parameters[2].Value = Convert.DBNull;
                    }
                    else
                    {
                        _parameters[2].Value = Convert.ToString(tb.Rows[i]["KDL"]);
                    }
                    if (Convert.IsDBNull(tb.Rows[i]["name"]))
                    {
                        _parameters[3].Value = Convert.DBNull;
                    }
                    else
                    {
                        _parameters[3].Value = Convert.ToString(tb.Rows[i]["name"]);
                    }
                    if (Convert.IsDBNull(tb.Rows[i]["Phone"]))
                    {
                        _parameters[4].Value = Convert.DBNull;
                    }
                    else
                    {
                        _parameters[4].Value = Convert.ToString(tb.Rows[i]["Phone"]);
                    }

                    if (Convert.IsDBNull(tb.Rows[i]["address"]))
                    {
                        _parameters[5].Value = Convert.DBNull;
                    }
                    else
                    {
                        _parameters[5].Value = Convert.ToString(tb.Rows[i]["address"]);
                    }

                    // NULL numeric columns are written as 0 rather than as empty cells, unlike the
                    // text columns above.
                    if (Convert.IsDBNull(tb.Rows[i]["XFCS"]))
                    {
                        _parameters[6].Value = 0;
                    }
                    else
                    {
                        _parameters[6].Value = Convert.ToInt32(tb.Rows[i]["XFCS"]);
                    }

                    if (Convert.IsDBNull(tb.Rows[i]["ZJF"]))
                    {
                        _parameters[7].Value = 0;
                    }
                    else
                    {
                        _parameters[7].Value = Convert.ToString(tb.Rows[i]["ZJF"]);
                    }
                    // KYJF is the computed ZJF - YDHJF column from GetCurrentTB, so the export
                    // fails if hy_table was filled some other way.
                    if (Convert.IsDBNull(tb.Rows[i]["KYJF"]))
                    {
                        _parameters[8].Value = 0;
                    }
                    else
                    {
                        _parameters[8].Value = Convert.ToString(tb.Rows[i]["KYJF"]);
                    }
                    // CZ is NULL for members with no QTKF_TABLE rows; it is written as 0.0.
                    if (Convert.IsDBNull(tb.Rows[i]["CZ"]))
                    {
                        _parameters[9].Value = 0.0;
                    }
                    else
                    {
                        // The balance is rounded to two decimals, e.g. 150.456 becomes 150.46.
                        _parameters[9].Value = Math.Round(Convert.ToDouble(tb.Rows[i]["CZ"]), 2);
                    }

                    if (Convert.IsDBNull(tb.Rows[i]["StartTime"]))
                    {
                        _parameters[10].Value = Convert.DBNull;
                    }
                    else
                    {
                        // StartTime text such as "2000-01-02 00:00:00" is parsed with the current
                        // culture and written as a real date cell.
                        _parameters[10].Value = Convert.ToDateTime(tb.Rows[i]["StartTime"]);
                    }
                    if (Convert.IsDBNull(tb.Rows[i]["SR"]))
                    {
                        _parameters[11].Value = Convert.DBNull;
                    }
                    else
                    {
                        _parameters[11].Value = Convert.ToString(tb.Rows[i]["SR"]);
                    }
                    // Adds the already rounded balance to the running total; rows with no balance
                    // add 0.
                    czje = czje + Math.Round(Convert.ToDouble(_parameters[9].Value), 2);
                    Cmd.ExecuteNonQuery();

                }
                // After the member rows one extra row is written: the 合计: label in the card-number
                // column and the summed balance in the balance column, with every other cell left
                // empty.
                _parameters[0].Value = Convert.DBNull;
                _parameters[1].Value = "合计:";
                _parameters[2].Value = Convert.DBNull;
                _parameters[3].Value = Convert.DBNull;
                _parameters[4].Value = Convert.DBNull;
                _parameters[5].Value = Convert.DBNull;
                _parameters[6].Value = Convert.DBNull;
                _parameters[7].Value = Convert.DBNull;
                _parameters[8].Value = Convert.DBNull;
                _parameters[9].Value = czje;
                _parameters[10].Value = Convert.DBNull;
                _parameters[11].Value = Convert.DBNull;

                Cmd.ExecuteNonQuery();



                // The connection is closed on both paths so the workbook file is released.
                Conn.Close();

                return true;
            }
            catch (System.Exception)
            {
                Conn.Close();
                return false;
            }

        }

        /// <summary>
        /// 会员卡积分清零
        /// </summary>
        public void HYJFQL()
        {
            try
            {
                // Loads id, ZJF and YDHJF for every member into a local table that the adapter
                // below writes back.
                DataTable tb = new DataTable();

                string sql = string.Format("SELECT [id],[ZJF],[YDHJF] FROM [HY_Table] ");
                SQLiteDataAdapter Da = new SQLiteDataAdapter(sql, this.con);
                Da.Fill(tb);
                for (int i = 0; i < tb.Rows.Count; i++)
                {
                    // Setting YDHJF equal to ZJF makes the available amount ZJF - YDHJF zero while
                    // keeping the total; ZJF 120 and YDHJF 30 become ZJF 120 and YDHJF 120.
                    tb.Rows[i]["YDHJF"] = tb.Rows[i]["ZJF"];
                }
                sql = string.Format("UPDATE [HY_Table] SET ZJF=@ZJF,YDHJF=@YDHJF where id=@id ");
                SQLiteCommand SQLupdate = new SQLiteCommand(sql, this.con);
                // Parameters are created with source columns and no values, so the adapter fills
                // them from each changed row when it runs the update.
                SQLupdate.Parameters.Add("@ZJF", DbType.Int32, 4, "ZJF");
                SQLupdate.Parameters.Add("@YDHJF", DbType.Int32, 4, "YDHJF");
                SQLupdate.Parameters.Add("@id", DbType.Int32, 4, "id");
                Da.UpdateCommand = SQLupdate;
                // Update sends one UPDATE per modified row using the UpdateCommand; a failure
                // stops it, rows already written stay written, and the empty catch reports nothing
                // to the caller.
                Da.Update(tb);

            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// 获取会员卡等级表，执行后hydl_table
        /// </summary>
        public int GetHYDLTable()
        {
            // Clears and refills the shared hydl_table; the returned row count bounds the selrow
            // values the getters below accept.
            hydl_table.Clear();
            try
            {
                string sql = string.Format("select * from HYDL_Table ");

                SQLiteDataAdapter Da = new SQLiteDataAdapter(sql, this.con);
                Da.Fill(hydl_table);

                return hydl_table.Rows.Count;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// Filled only by GetHYDLTable; GetHYDLMc, GetHYDLid, GetHYDLzk and GetHYidForSel all read
        /// it by row position.
        /// </summary>
        private DataTable hydl_table = new System.Data.DataTable();
        /// <summary>
        /// 获取会员卡等级的名称
        /// </summary>
        public String GetHYDLMc(int selrow)
        {
            try
            {
                // Out-of-range indexes, negative ones included, return null instead of throwing.
                if (selrow >= hydl_table.Rows.Count || selrow < 0)
                {
                    return null;
                }
                return Convert.ToString(hydl_table.Rows[selrow]["dlmc"]);
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据会员ID，获取行号
        /// </summary>
        public int GetHYidForSel(int hyid)
        {
            try
            {
                bool isok = false;
                int i = 0;
                int selid = 0;
                // Searches hydl_table, the level table, and compares its id column with the
                // argument; when no row matches, the index reaches Rows.Count, the lookup throws,
                // and the catch returns 0, the same result as a match in row 0.
                while (isok == false && i <= hydl_table.Rows.Count)
                {
                    if (Convert.ToInt32(hydl_table.Rows[i]["id"]) == hyid)
                    {
                        //找到
                        isok = true;
                        selid = i;
                    }
                    else
                    {
                        i++;
                    }
                }
                return selid;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 获取会员卡等级ID
        /// </summary>
        public int GetHYDLid(int selrow)
        {
            try
            {
                // Returns 0 for an out-of-range index, a value GetHYDLTable rows are not expected
                // to use as an id.
                if (selrow >= hydl_table.Rows.Count || selrow < 0)
                {
                    return 0;
                }
                return Convert.ToInt32(hydl_table.Rows[selrow]["id"]);
            }
            catch (System.Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 获取会员卡等级zk
        /// </summary>
        public Double GetHYDLzk(int selrow)
        {
            try
            {
                if (selrow >= hydl_table.Rows.Count || selrow < 0)
                {
                    // Unlike the other getters the fallback is 1, both for an out-of-range index
                    // and for a failed conversion.
                    return 1;
                }
                return Convert.ToDouble(hydl_table.Rows[selrow]["zk"]);
            }
            catch (System.Exception)
            {
                return 1;
            }
        }

        /// <summary>
        /// 返还最新插入的会员卡等级ＩＤ
        /// </summary>
        ///<returns>成功 id, 失败 0</returns>
        private int GetNewKDLid()
        {
            int hyid = 0;
            // Same max(id) approach as GetNewHYid, applied to HYDL_Table; an empty table yields
            // NULL, a conversion error and 0.
            SQLiteCommand cmd = new SQLiteCommand("select max(id) as [id] FROM HYDL_Table");
            try
            {
                cmd.Connection = con;
                cmd.CommandType = System.Data.CommandType.Text;
                SQLiteDataReader dr = cmd.ExecuteReader();
                if (!dr.HasRows)
                {
                    dr.Close();
                    return 0;
                }
                else
                {
                    if (dr.Read())
                    {
                        hyid = Convert.ToInt32(dr["id"]);
                    }
                    dr.Close();
                    return hyid;
                }
            }
            catch (System.Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 插入一条会员卡等级信息
        /// </summary>
        ///<returns>成功 新等级id, 失败 0</returns>
        public int InsertNewKDL(string mc, double zk)
        {
            try
            {
                SQLiteCommand SQLinsert = new SQLiteCommand("INSERT INTO HYDL_Table (dlmc,zk) VALUES (@dlmc,@zk)", this.con);

                SQLinsert.Parameters.Add("@dlmc", DbType.String, 50, "dlmc").Value = mc;
                SQLinsert.Parameters.Add("@zk", DbType.Double, 8, "zk").Value = zk;


                // The insert's result is not checked; if it wrote nothing, GetNewKDLid still
                // returns the existing highest id.
                SQLinsert.ExecuteNonQuery();
                // Returns the highest level id right after the insert, which is the new row only
                // while ids keep growing.
                int hyid = GetNewKDLid();
                return hyid;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 更改会员卡等级
        /// </summary>
        ///<returns>成功 true, 失败 false</returns>
        public bool SetDL(int id, string mc, Double zk)
        {
            try
            {
                SQLiteCommand SQLupdate = new SQLiteCommand("update HYDL_Table set dlmc=@dlmc,zk=@zk where id=@id ", this.con);
                SQLupdate.Parameters.Add("@dlmc", DbType.String, 50, "dlmc").Value = mc;
                SQLupdate.Parameters.Add("@zk", DbType.Double, 8, "zk").Value = zk;
                SQLupdate.Parameters.Add("@id", DbType.Int32, 4, "id").Value = id;

                // Returns true only when a row was actually changed, so a missing id gives false,
                // unlike SetZJF.
                if (SQLupdate.ExecuteNonQuery() > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 删除现有一条会员等级卡记录
        /// </summary>
        ///<returns> 失败 0,成功 非0</returns>
        public int DelDL(int id)
        {

            try
            {
                string sql = null;
                // An id of 0 is refused and returns 0 without touching the table.
                if (id != 0)
                {
                    sql = string.Format("delete from HYDL_Table where id={0}", id.ToString());
                }
                else
                {
                    return 0;
                }
                SQLiteCommand SQLdelete = new SQLiteCommand(sql, this.con);
                int isOk = SQLdelete.ExecuteNonQuery();
                return isOk;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 根据会员等级KDL 修改kh表中的得到ZK
        /// </summary>
        public int HYZKUpdate(int kdl, double zk)
        {
            try
            {
                // Copies one ZK value to every member of the level; SetDL changes only HYDL_Table,
                // so this call is what brings members' stored ZK in line.
                string sql = string.Format("UPDATE [HY_Table] SET ZK=@ZK where KDL=@KDL ");

                SQLiteCommand SQLupdata = new SQLiteCommand(sql, this.con);
                SQLupdata.Parameters.Add("@ZK", DbType.Double, 8, "ZK").Value = zk;
                SQLupdata.Parameters.Add("@KDL", DbType.Int32, 4, "KDL").Value = kdl;
                // Returns the number of members updated, 0 when the level has none or on error.
                int isOk = SQLupdata.ExecuteNonQuery();

                return isOk;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }


        /// <summary>
        /// 把需要发送短信的人加入通讯录
        /// </summary>
        public void InsterDXTB(int hy_id)
        {
            try
            {
                int index = 0;
                bool isok = false;
                // Works from hy_table as last filled by GetCurrentTB, not from the database, so a
                // member not in the current list is never added.
                if (hy_table.Rows.Count == 0)
                {
                    return;
                }
                // Linear search by id; the loop stops at the first match or after the last row.
                while ((index < hy_table.Rows.Count) && (isok == false))
                {
                    if (Convert.ToInt32(hy_table.Rows[index]["id"]) == hy_id)
                        isok = true;
                    else
                        index++;
                }
                // Not found in the current list: nothing is inserted and the method simply
                // returns.
                if (isok == false)
                {
                    index = 0;
                    return;
                }

                if (index >= hy_table.Rows.Count)
                {
                    return;
                }
                // Deleted or Detached rows cannot be read for current values, so they are skipped.
                if (hy_table.Rows[index].RowState == DataRowState.Detached ||
                        hy_table.Rows[index].RowState == DataRowState.Deleted)
                {
                    return;
                }
                DataRow _currentDataRow = hy_table.Rows[index];
                string _mc = null;
                string _kh = null;
                string _phone = null;

                // NULL name, card number or phone become C# null values before binding.
                if (Convert.IsDBNull(_currentDataRow["name"])) { _mc = null; }
                else { _mc = _currentDataRow["name"].ToString(); }

                if (Convert.IsDBNull(_currentDataRow["HYKH"])) { _kh = null; }
                else { _kh = _currentDataRow["HYKH"].ToString(); }

                if (Convert.IsDBNull(_currentDataRow["Phone"])) { _phone = null; }
                else { _phone = _currentDataRow["Phone"].ToString(); }

                // No check for an existing entry is made, so adding the same member twice creates
                // two DX_TB rows.
                using (SQLiteCommand SQLinsert = new SQLiteCommand("INSERT INTO DX_TB (mc,kh,phone) VALUES (@mc,@kh,@phone)", this.con))
                {

                    SQLinsert.Parameters.Add("@mc", DbType.String, 50, "mc").Value = _mc;
                    SQLinsert.Parameters.Add("@kh", DbType.String, 50, "kh").Value = _kh;
                    SQLinsert.Parameters.Add("@phone", DbType.String, 50, "phone").Value = _phone;

                    if (SQLinsert.ExecuteNonQuery() == 0)
                    {
                        return;
                    }


                }

            }
            catch (System.Exception)
            {
                return;
            }
        }

        /// <summary>
        /// 返回短信通讯录表
        /// </summary>
        public DataTable GetDXTB()
        {
            // Same reuse rule as GetCurrentTB: the one DX_table instance is cleared, refilled and
            // returned each time.
            DX_table.Clear();
            try
            {
                string sql = null;

                sql = string.Format("Select * from DX_TB ");

                SQLiteDataAdapter Da = new SQLiteDataAdapter(sql, this.con);
                Da.Fill(DX_table);

                return DX_table;
            }
            catch (System.Exception)
            {
                return null;
            }
        }
        private DataTable DX_table = new System.Data.DataTable();

        /// <summary>
        /// 根据HYDX的ID在短信通讯录里面删除
        /// </summary>
        public int DelDX(int id)
        {

            try
            {
                string sql = null;
                // A non-zero id deletes that entry; 0 clears the whole contact table.
                if (id != 0)
                {
                    sql = string.Format("delete from DX_TB where id={0}", id.ToString());
                }
                else
                {
                    sql = string.Format("delete from DX_TB ");
                }
                SQLiteCommand SQLdelete = new SQLiteCommand(sql, this.con);
                int isOk = SQLdelete.ExecuteNonQuery();//返回删除的行数
                return isOk;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }






        /// <summary>
        /// 根据文件的路径，返回表名称
        /// </summary>
        /// <returns>
        /// 失败返null,
        /// 成功返回表名称
        /// 
        /// </returns>
        private String GetSheetName(string ExeclFileName)
        {

            // Returns the last table name in the workbook schema, or null when there is none;
            // exceptions are not caught here and reach the caller.
            String sheetName = null;

            OleDbConnection Connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ExeclFileName + ";Extended Properties=Excel 8.0");

            Connection.Open();
            // GetSchema("Tables") lists the workbook's sheets and named ranges as tables, one row
            // each.
            DataTable schemaTable = Connection.GetSchema("Tables");
            DataTableReader name = new DataTableReader(schemaTable);

            while (name.Read())
            {
                // Each row overwrites the previous one, so with several sheets only the last
                // listed name is kept.
                sheetName = name["Table_Name"].ToString();
            }
            schemaTable = null;
            name = null;
            Connection.Close();
            return sheetName;

        }
        private DataTable execl_table = new System.Data.DataTable();
        /// <summary>
        /// 根据文件的路径，返回datatable excl
        /// </summary>
        /// <returns>
        /// 失败返null,
        /// 成功返回 DataTable
        /// 
        /// </returns>
        public DataTable GetExeclTB(string ExeclFileName)
        {
            // Clearing and disposing the old instance before replacing it empties any table a
            // caller kept from a previous call.
            execl_table.Clear();
            execl_table.Dispose();
            execl_table = null;
            execl_table = new DataTable();
            try
            {
                string connstr = @"Provider=Microsoft.Jet.OLEDB.4.0;Persist Security Info=False;
                                    Data Source=" + ExeclFileName + @";Extended Properties=Excel 8.0";

                OleDbConnection Conn = new OleDbConnection(connstr);

                // GetSheetName opens and closes its own connection first, so the file is opened
                // twice per import.
                string sheetName = GetSheetName(ExeclFileName);
                // The sheet name is wrapped in brackets so names with spaces or other special
                // characters work as a table name; a null name leaves the brackets empty and the
                // query fails into the catch.
                string querystr = string.Format("select * from [{0}]", sheetName);

                OleDbDataAdapter da = new OleDbDataAdapter(querystr, Conn);
                // Fill opens the closed Conn, reads every row into execl_table and closes it
                // again.
                da.Fill(execl_table);

                return execl_table;

            }
            catch (System.Exception)
            {
                return null;
            }
        }








    }
}
