/*
 * Keeps a working DataTable of stock rows in memory and moves data between it and a SQLite
 * database reached through the public connection con. Callers add or update pending rows with
 * InsertTempTable or InsertTempTableForAuto, read them back by 0-based index with
 * GetTempTableRowData, and commit them with SPRK, which writes each live row to SPCK_Table as a
 * CKYY 1 record through InsterSPCK. Other methods read or write SPZL_Table, SPJG_Table and
 * spck_table directly. The query methods GetCurrentTB, GetRKTB, GetSPRKTB and GetSPCRKMX fill the
 * same sprktemp_table, so a query and the pending rows share one table. Exceptions are caught and
 * turned into 0, -1, false or null.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using System.Threading;
using System.Windows.Forms;
namespace TordaVik
{
    public class SPRKClass
    {
        /// <summary>
        /// Signalled only from the catch blocks of GetSPRKTB and GetSPCRKMX, and only when it is
        /// not null, so a thread waiting on it is released when one of those queries fails.
        /// </summary>
        public ManualResetEvent ent = null;
        /// <summary>
        /// Used by every database method here; nothing in this class opens, closes or assigns it,
        /// so the caller must set it to an open connection before the first call.
        /// </summary>
        public SQLiteConnection con;
        /// <summary>
        /// Shared by the pending-row methods and the query methods. Its columns come from whichever
        /// Fill ran first, and NewRow in the insert methods depends on those columns (id, spzl_id,
        /// SPSL, SPJE and the rest) already being present.
        /// </summary>
        public System.Data.DataTable sprktemp_table = new System.Data.DataTable();
        /// <summary>
        /// Loads the column layout of spck_table into sprktemp_table. Fill adds the columns even
        /// when no row matches id 0, so this call prepares the table for NewRow. The table is not
        /// cleared first.
        /// </summary>
        public System.Data.DataTable GetCurrentTB()
        {
            try
            {
               string sql = string.Format("select * from spck_table where id=0 ");
                SQLiteDataAdapter mda = new SQLiteDataAdapter(sql, con);
                // Fill appends to the existing contents of sprktemp_table and returns that same
                // object, not a copy.
                mda.Fill(sprktemp_table);
                return sprktemp_table;
            }
            catch (Exception )
            {
                // A failed Fill returns null, but any columns or rows added before the failure
                // stay in sprktemp_table.
                return null;
            }
        }
        /// <summary>
        /// Hands out the live field, so changes the caller makes show up in every later method that
        /// reads sprktemp_table.
        /// </summary>
        public DataTable GetTempRKTB()
        {
            return sprktemp_table;
        }
        /// <summary>
        /// Clear removes the rows but keeps the columns, so NewRow still works afterwards without
        /// another GetCurrentTB.
        /// </summary>
        public void ClearCurrentTB()
        {
            sprktemp_table.Clear();
        }
        /// <summary>
        /// Works in two modes. With id 0 it returns null and writes the largest id among the live
        /// rows to maxid. For example, ids 1, 2 and 5 give maxid 5. With any other id it returns
        /// the matching row and sets rowcount to its 1-based position, so a match at index 1 gives
        /// rowcount 2. When nothing matches it returns null with rowcount 0 and leaves maxid at the
        /// caller's value. Any exception also gives null.
        /// </summary>
        DataRow CZTemp_tableRow(int id, ref int rowcount, ref int maxid)
        {
            try
            {
                // rowcount is reset here, so a miss reports 0 whatever the caller passed in.
                rowcount = 0;

            if (id == 0)
            {
                //取得最大的ID

                int maxidid = 0;
                for (int k = 0; k < sprktemp_table.Rows.Count; k++)
                {
                    // Rows in the Deleted state throw when their current values are read, so they
                    // are skipped here instead of being compared.
                    if (sprktemp_table.Rows[k].RowState == DataRowState.Detached || sprktemp_table.Rows[k].RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    // A DBNull id makes Convert.ToInt32 throw, which lands in the catch and
                    // returns null.
                    int temp_maxidid = Convert.ToInt32(sprktemp_table.Rows[k]["id"]);
                    if (temp_maxidid > maxidid)
                    {
                        maxidid = temp_maxidid;
                    }
                }
                maxid = maxidid;
                return null;
            }
            DataRow temp = null;
           
            bool find = false;
            int i = 0;
            // The loop ends either on a match or when i passes the last row. On a match i does not
            // advance, so rowcount and temp stay tied to the same index.
            while (find == false && sprktemp_table.Rows.Count > i)
            {
                // The search stops at the first Deleted or Detached row it meets, so rows after
                // that one are not examined and the lookup returns null.
                if (!(sprktemp_table.Rows.Count > i && sprktemp_table.Rows[i].RowState != DataRowState.Detached && sprktemp_table.Rows[i].RowState != DataRowState.Deleted))
                {
                    break;
                }
                // Compares column 0, while the maxid scan above reads the column named "id". Both
                // read the same value only while id is the first column of the table.
                if (Convert.ToInt32(sprktemp_table.Rows[i][0]) == id)
                {
                    rowcount = i+1;
                    temp = sprktemp_table.Rows[i];
                    find = true;
                }
                else
                {
                    i++;
                    if (i >= sprktemp_table.Rows.Count)
                    {
                        temp = null;
                    }
                }
            }
            return temp;
            }
            catch (Exception )
            {
                return null;
            }
        }
        /// <summary>
        /// Same scan as the id search, but it matches on spzl_id. It has no try block, so a DBNull
        /// spzl_id throws to the caller. On a miss it leaves rowcount unchanged instead of
        /// resetting it.
        /// </summary>
        DataRow CZTemp_tableRowForSPZL(int spzlid, ref int rowcount)
        {
            DataRow temp=null;

            bool find = false;
            int i = 0;
            while (find == false && sprktemp_table.Rows.Count > i)
            {
                if (!(sprktemp_table.Rows.Count > i && sprktemp_table.Rows[i].RowState != DataRowState.Detached && sprktemp_table.Rows[i].RowState != DataRowState.Deleted))
                {
                    break;
                }
                if (Convert.ToInt32(sprktemp_table.Rows[i]["spzl_id"]) == spzlid)
                {
                    // Gives a 1-based position, so the caller reads the row back as Rows[rowcount
                    // - 1].
                    rowcount = i + 1;
                    temp = sprktemp_table.Rows[i];
                    find = true;
                }
                else
                {
                    i++;
                    if (i >= sprktemp_table.Rows.Count)
                    {
                        temp = null;
                    }
                }
            }
            return temp;
        }

        /// <summary>
        /// Copies every field of sprkdata into the given row. Null strings become DBNull, and zero
        /// numeric ids and amounts are stored as 0. An exception part way through is swallowed, so
        /// the columns already written keep their new values and the rest keep their old ones.
        /// </summary>
        void SetRowData(SPRKStruct sprkdata, ref DataRow row)
        {
            try
            {
                row["id"] = sprkdata.id;
                if (sprkdata.spmc == null)
                {
                    row["spmc"] = DBNull.Value;
                }
                else
                {
                    row["spmc"] = sprkdata.spmc;
                }
                if (sprkdata.sptm == null)
                {
                    row["sptm"] = DBNull.Value;
                }
                else
                {
                    row["sptm"] = sprkdata.sptm;
                }
                if (sprkdata.sphh == null)
                {
                    row["sphh"] = DBNull.Value;
                }
                else
                {
                    row["sphh"] = sprkdata.sphh;
                }
                if (sprkdata.spdw == null)
                {
                    row["spdw"] = DBNull.Value;
                }
                else
                {
                    row["spdw"] = sprkdata.spdw;
                }

                if (sprkdata.spgg == null)
                {
                    row["spgg"] = DBNull.Value;
                }
                else
                {
                    row["spgg"] = sprkdata.spgg;
                }

                if (sprkdata.spzl_id == 0)
                {
                    row["spzl_id"] = 0;
                }
                else
                {
                    row["spzl_id"] = sprkdata.spzl_id;
                }

                if (sprkdata.spdi_id == 0)
                {
                    // The struct field spdi_id is stored in the column spdl_id.
                    // GetTempTableRowData maps it back the same way.
                    row["spdl_id"] = 0;
                }
                else
                {
                    row["spdl_id"] = sprkdata.spdi_id;
                }


                if (sprkdata.splsj == 0)
                {
                    row["SPLSJ"] = 0;
                }
                else
                {
                    row["SPLSJ"] = sprkdata.splsj;
                }


                if (sprkdata.cbjhj == 0)
                {
                    row["cbjhj"] = 0;
                }
                else
                {
                    row["cbjhj"] = sprkdata.cbjhj;
                }

                if (sprkdata.spsl == 0)
                {
                    row["SPSL"] = 0;
                }
                else
                {
                    row["SPSL"] = (sprkdata.spsl);
                }

                // Adding 0.001 before Math.Round, which rounds halves to even by default, pushes
                // values sitting on a half cent upward. For example, 3 × 1.335 = 4.005 becomes
                // 4.006 and rounds to 4.01 instead of possibly 4.00. The same +0.001 rounding
                // appears wherever SPJE or cbjhj is stored in this class.
                row["SPJE"] = (Math.Round(sprkdata.spsl * sprkdata.cbjhj + 0.001, 2));
                // rkysw is a bool, so it is written without a null check.
                row["rkysw"] = sprkdata.rkysw;


                if (sprkdata.SM == null)
                {
                    row["sm"] = DBNull.Value;
                }
                else
                {
                    row["sm"] = sprkdata.SM;
                }


                // The expiry and production dates are normalised the same way as the receipt
                // date. Unparsable text becomes NULL.
                row["bztime"] = CheckData(sprkdata.bztime);
                row["sctime"] = CheckData(sprkdata.sctime);

              

                if (sprkdata.xl_id == 0)
                {
                    row["xl_id"] = 0;
                }
                else
                {
                    row["xl_id"] = sprkdata.xl_id;
                }
                if (sprkdata.spkh == null)
                {
                    row["spkh"] = DBNull.Value;
                }
                else
                {
                    row["spkh"] = sprkdata.spkh;
                }
                if (sprkdata.spsize == null)
                {
                    row["spsize"] = DBNull.Value;
                }
                else
                {
                    row["spsize"] = sprkdata.spsize;
                }
            }
            catch (Exception )
            {
            }
        }
        /// <summary>
        /// Adds or updates a pending row and returns its 1-based position, or -1 on error. With id
        /// 0 a new row gets id maxid + 1: if the live ids are 1, 2 and 5, the new row gets 6. With
        /// an existing id the row is overwritten in place. With an id that is not 0 and not found,
        /// maxid stays 0 and the new row gets id 1.
        /// </summary>
        public int InsertTempTable(SPRKStruct sprkdata)
        {
            int maxid=0;
            int rowcount = -1;
            try
            {
           // rowcount starts at -1, but CZTemp_tableRow resets it to 0 before searching.
           DataRow temp = CZTemp_tableRow(sprkdata.id, ref rowcount, ref maxid);
            if (temp == null)//新增
            {
                temp = sprktemp_table.NewRow();
                sprkdata.id = maxid + 1;
                SetRowData(sprkdata, ref temp);
                sprktemp_table.Rows.Add(temp);
                // The new row is always appended last, so Rows.Count equals its 1-based position.
                // This count includes any Deleted rows that come before it.
                rowcount = sprktemp_table.Rows.Count;
            }
            else
            {
                SetRowData(sprkdata, ref temp);
            }
            return rowcount;
            }
            catch (Exception )
            {
                return -1;
            }
        }
        /// <summary>
        /// Used when a row arrives with a barcode. An empty sptm returns 0 and changes nothing. If
        /// a live row already has the same spzl_id, that row's SPSL is increased by one and the
        /// whole row is overwritten from sprkdata. Otherwise it behaves like InsertTempTable. For
        /// example, a match at position 2 holding SPSL 3 becomes SPSL 4, and the method returns 2.
        /// </summary>
        public int InsertTempTableForAuto(SPRKStruct sprkdata)
        {
            if (string.IsNullOrEmpty(sprkdata.sptm))
            {
                return 0;
            }
            int maxid = 0;
            int rowcount = -1;
            try
            {
                bool adddata = false;
                // The spzl_id match is tried first, so a second scan of the same item adds to the
                // existing line instead of making a new one.
                DataRow temp = CZTemp_tableRowForSPZL(sprkdata.spzl_id, ref rowcount);
                if (temp == null)
                {
                    // If no spzl_id match exists, the lookup falls back to the id search. With id
                    // 0 this yields maxid for the new row.
                    temp = CZTemp_tableRow(sprkdata.id, ref rowcount, ref maxid);
                }
                else
                {
                    adddata = true;
                }
                if (temp == null)//新增
                {
                    temp = sprktemp_table.NewRow();
                    sprkdata.id = maxid + 1;
                    SetRowData(sprkdata, ref temp);
                    sprktemp_table.Rows.Add(temp);
                    rowcount = sprktemp_table.Rows.Count;
                }
                else
                {
                    if (adddata == true)
                    {
                        // Reads "spsl" while SetRowData writes "SPSL"; DataRow name lookup falls
                        // back to a case-insensitive match, so both refer to the same column. A
                        // DBNull quantity makes Convert throw, and the method returns -1.
                        sprkdata.spsl = (Convert.ToDouble(sprktemp_table.Rows[rowcount-1]["spsl"])+1);
                    }
                    // Every column SetRowData writes is replaced with sprkdata's values, id
                    // included, so the matched row takes whatever id the caller passed in.
                    SetRowData(sprkdata, ref temp);
                }
                return rowcount;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        /// <summary>
        /// selrow is a 0-based index, unlike the 1-based positions returned by the insert methods,
        /// so callers subtract one when they convert. Returns false for an index past the end, a
        /// Deleted or Detached row, or any conversion error. On success it fills sprkdata from the
        /// row, turning DBNull into null, 0 or false.
        /// </summary>
        public bool GetTempTableRowData(int selrow, ref SPRKStruct sprkdata)
        {
            try
            {
                // A negative selrow passes this test and then throws on Rows[selrow], which the
                // catch turns into false.
                if (!(selrow < sprktemp_table.Rows.Count && sprktemp_table.Rows[selrow].RowState != DataRowState.Detached && sprktemp_table.Rows[selrow].RowState != DataRowState.Deleted))
                {
                    return false;
                }
                DataRow temp = sprktemp_table.Rows[selrow];
                sprkdata.id = Convert.ToInt32(temp["id"]);
                if (Convert.IsDBNull(temp["spmc"]))
                {
                    sprkdata.spmc = null;
                }
                else
                {
                    sprkdata.spmc = (temp["spmc"].ToString());
                }
                if (Convert.IsDBNull(temp["sptm"]))
                {
                    sprkdata.sptm = null;
                }
                else
                {
                    sprkdata.sptm = (temp["sptm"].ToString());
                }
                if (Convert.IsDBNull(temp["sphh"]))
                {
                    sprkdata.sphh = null;
                }
                else
                {
                    sprkdata.sphh = (temp["sphh"].ToString());
                }
                if (Convert.IsDBNull(temp["spkh"]))
                {
                    sprkdata.spkh = null;
                }
                else
                {
                    sprkdata.spkh = (temp["spkh"].ToString());
                }
                if (Convert.IsDBNull(temp["spdw"]))
                {
                    sprkdata.spdw = null;
                }
                else
                {
                    sprkdata.spdw = (temp["spdw"].ToString());
                }

                if (Convert.IsDBNull(temp["spgg"]))
                {
                    sprkdata.spgg = null;
                }
                else
                {
                    sprkdata.spgg = (temp["spgg"].ToString());
                }

                if (Convert.IsDBNull(temp["spzl_id"]))
                {
                    sprkdata.spzl_id = 0;
                }
                else
                {
                    sprkdata.spzl_id = Convert.ToInt32(temp["spzl_id"]);
                }


                if (Convert.IsDBNull(temp["spdl_id"]))
                {
                    sprkdata.spdi_id = 0;
                }
                else
                {
                    sprkdata.spdi_id = Convert.ToInt32(temp["spdl_id"]);
                }


                // bztime and sctime come back as whatever text the column holds; SetRowData stored
                // them in the yyyy-MM-dd HH:mm:ss form produced by CheckData.
                if (Convert.IsDBNull(temp["bztime"]))
                {
                    sprkdata.bztime = null;
                }
                else
                {
                    sprkdata.bztime = (Convert.ToString(temp["bztime"]));
                }

                if (Convert.IsDBNull(temp["cbjhj"]))
                {
                    sprkdata.cbjhj = 0;
                }
                else
                {
                    sprkdata.cbjhj = Convert.ToDouble(temp["cbjhj"]);
                }
                if (Convert.IsDBNull(temp["SPSL"]))
                {
                    sprkdata.spsl = 0;
                }
                else
                {
                    sprkdata.spsl = Convert.ToDouble(temp["SPSL"]);
                }
               
                if (Convert.IsDBNull(temp["sm"]))
                {
                    sprkdata.SM = null;
                }
                else
                {
                    sprkdata.SM = temp["sm"].ToString();
                }
               
                if (Convert.IsDBNull(temp["rkysw"]))
                {
                    sprkdata.rkysw = false;
                }
                else
                {
                    sprkdata.rkysw = Convert.ToBoolean(temp["rkysw"]);
                }
               

                if (Convert.IsDBNull(temp["sctime"]))
                {
                    sprkdata.sctime = null;
                }
                else
                {
                    sprkdata.sctime = (Convert.ToString(temp["sctime"]));
                }
                if (Convert.IsDBNull(temp["xl_id"]))
                {
                    sprkdata.xl_id = 0;
                }
                else
                {
                    sprkdata.xl_id = Convert.ToInt32(temp["xl_id"]);
                }
                if (Convert.IsDBNull(temp["spsize"]))
                {
                    sprkdata.spsize = null;
                }
                else
                {
                    sprkdata.spsize = temp["spsize"].ToString();
                }
                return true;
            }
            catch (Exception )
            {
                return false;
            }
        }

        /// <summary>
        /// Loads a catalogue entry from SPZLAndSPJG into sprkdata. A non-zero spzlid selects by id;
        /// otherwise the row is chosen by sptm. Returns false when nothing matches or on error. If
        /// several rows match, each one overwrites sprkdata in turn, so the values from the last
        /// row in sphh order are the ones kept.
        /// </summary>
        public bool GetSPZLAndJG(int spzlid, string sptm, ref SPRKStruct sprkdata)
        {
            string sql;
            if (spzlid == 0)
            {
                sql = "SELECT id,spmc,sptm,sphh,spdl_id,spdl as dlmc,spgg,spdw,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,tj,xl_id,xlmc,abcl ,spkh,sm,sppp,jj,jy,jytime,spsize  FROM SPZLAndSPJG where sptm=@sptm order by sphh";
            }
            else
            {
                sql = string.Format("SELECT id,spmc,sptm,sphh,spdl_id,spdl as dlmc,spgg,spdw,spjg_id,SPLSJ, SPZDLSJ, SPDQZKJ, SPHYJ,jf,SPZPSM,tj,xl_id,xlmc,abcl ,spkh,sm,sppp,jj,jy,jytime,spsize  FROM SPZLAndSPJG where id={0} order by sphh", spzlid.ToString());
            }
            SQLiteCommand cmd = new SQLiteCommand();
            try
            {
            cmd.Connection = con;
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sql;
            // The parameter is bound in both cases, although only the sptm query uses it. A null
            // sptm is sent as an empty string, so with spzlid 0 it matches rows whose sptm is ''.
            cmd.Parameters.AddWithValue("@sptm", sptm ?? string.Empty);
            SQLiteDataReader myReader = cmd.ExecuteReader();
            if (!myReader.HasRows)
            {
                myReader.Close();
                return false;
            }
            while (myReader.Read())
            {
                sprkdata.spzl_id = Convert.ToInt32(myReader["id"]);
                if( myReader["spmc"]==Convert.DBNull)
                {
                    sprkdata.spmc = null;
                }
                else
                {
                    sprkdata.spmc = Convert.ToString(myReader["spmc"]);
                }
                if (Convert.IsDBNull(myReader["sptm"]))
                {
                    sprkdata.sptm = null;
                }
                else
                {
                    sprkdata.sptm = Convert.ToString(myReader["sptm"]);
                }

                if (Convert.IsDBNull(myReader["sphh"]))
                {
                    sprkdata.sphh = null;
                }
                else
                {
                    sprkdata.sphh = Convert.ToString(myReader["sphh"]);
                }

                if (Convert.IsDBNull(myReader["spgg"]))
                {
                    sprkdata.spgg = null;
                }
                else
                {
                    sprkdata.spgg = Convert.ToString(myReader["spgg"]);
                }

                if (Convert.IsDBNull(myReader["spdl_id"]))
                {
                    sprkdata.spdi_id = 0;
                }
                else
                {
                    sprkdata.spdi_id = Convert.ToInt32(myReader["spdl_id"]);
                }

                // dlmc is the alias the SELECT gives to the spdl column, and it is stored into
                // sprkdata.spdl.
                if (Convert.IsDBNull(myReader["dlmc"]))
                {
                    sprkdata.spdl = null;
                }
                else
                {
                    sprkdata.spdl = Convert.ToString(myReader["dlmc"]);
                }
                sprkdata.abcl = Convert.ToBoolean(myReader["abcl"]);
                if (Convert.IsDBNull(myReader["spdw"]))
                {
                    sprkdata.spdw = null;
                }
                else
                {
                    sprkdata.spdw = Convert.ToString(myReader["spdw"]);
                }
                if (Convert.IsDBNull(myReader["spjg_id"]))
                {
                    sprkdata.spjg_id = 0;
                }
                else
                {
                    sprkdata.spjg_id = Convert.ToInt32(myReader["spjg_id"]);
                }
                if (Convert.IsDBNull(myReader["SPLSJ"]))
                {
                    sprkdata.splsj = 0;
                }
                else
                {
                    sprkdata.splsj = Convert.ToDouble(myReader["SPLSJ"]);
                }
                if (Convert.IsDBNull(myReader["SPZDLSJ"]))
                {
                    sprkdata.zdlsj = 0;
                }
                else
                {
                    sprkdata.zdlsj = Convert.ToDouble(myReader["SPZDLSJ"]);
                }
                if (Convert.IsDBNull(myReader["SPDQZKJ"]))
                {
                    sprkdata.spdqlsj = 0;
                }
                else
                {
                    sprkdata.spdqlsj = Convert.ToDouble(myReader["SPDQZKJ"]);
                }
                if (Convert.IsDBNull(myReader["SPHYJ"]))
                {
                    sprkdata.hyj1 = 0;
                }
                else
                {
                    sprkdata.hyj1 = Convert.ToDouble(myReader["SPHYJ"]);
                }
                if (Convert.IsDBNull(myReader["SPZPSM"]))
                {
                    sprkdata.SPZPSM = null;
                }
                else
                {
                    sprkdata.SPZPSM = Convert.ToString(myReader["SPZPSM"]);
                }
                if (Convert.IsDBNull(myReader["jf"]))
                {
                    sprkdata.jf = false;
                }
                else
                {
                    sprkdata.jf = Convert.ToBoolean(myReader["jf"]);
                }
                if (Convert.IsDBNull(myReader["tj"]))
                {
                    sprkdata.tj = false;
                }
                else
                {
                    sprkdata.tj = Convert.ToBoolean(myReader["tj"]);
                }
                if (Convert.IsDBNull(myReader["xl_id"]))
                {
                    sprkdata.xl_id = 0;
                }
                else
                {
                sprkdata.xl_id = Convert.ToInt32(myReader["xl_id"]);
                }
                if (Convert.IsDBNull(myReader["xlmc"]))
                {
                    sprkdata.spxl = null;
                }
                else
                {
                    sprkdata.spxl = Convert.ToString(myReader["xlmc"]);
                }
                if (Convert.IsDBNull(myReader["spkh"]))
                {
                    sprkdata.spkh = null;
                }
                else
                {
                    sprkdata.spkh = Convert.ToString(myReader["spkh"]);
                }
                if (Convert.IsDBNull(myReader["sm"]))
                {
                    sprkdata.SM = null;
                }
                else
                {
                    sprkdata.SM = Convert.ToString(myReader["sm"]);
                }
                if (Convert.IsDBNull(myReader["sppp"]))
                {
                    sprkdata.sppp = null;
                }
                else
                {
                    sprkdata.sppp = Convert.ToString(myReader["sppp"]);
                }
                if (Convert.IsDBNull(myReader["jj"]))
                {
                    sprkdata.jj = null;
                }
                else
                {
                    sprkdata.jj = Convert.ToString(myReader["jj"]);
                }
                if (Convert.IsDBNull(myReader["jy"]))
                {
                    sprkdata.jy = false;
                }
                else
                {
                    sprkdata.jy = Convert.ToBoolean(myReader["jy"]);
                }
                if (Convert.IsDBNull(myReader["jytime"]))
                {
                    sprkdata.jytime = null;
                }
                else
                {
                    sprkdata.jytime = Convert.ToString(myReader["jytime"]);
                }
                if (Convert.IsDBNull(myReader["spsize"]))
                {
                    sprkdata.spsize = null;
                }
                else
                {
                    sprkdata.spsize = Convert.ToString(myReader["spsize"]);
                }
                if (Convert.IsDBNull(myReader["abcl"]))
                {
                    sprkdata.abcl = false;
                }
                else
                {
                    sprkdata.abcl = Convert.ToBoolean(myReader["abcl"]);
                }
            }
            myReader.Close();

            return true;
        }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Writes a catalogue entry to SPZL_Table. A non-zero spzl_id runs the UPDATE for that id;
        /// 0 runs the INSERT. Returns the affected row count, or 0 on error. Both statements get
        /// the same parameter set: DJTime is used only by the INSERT, and id only by the UPDATE.
        /// </summary>
        public int SetSPZL(SPRKStruct sprkdata)
        {
            SQLiteCommand command = null;
            if (sprkdata.spzl_id != 0)
            {
                command = new SQLiteCommand("update SPZL_Table set  spmc=@spmc,sptm=@sptm,sphh=@sphh,spgg=@spgg,spdw=@spdw,spdl_id=@spdl_id ,spkh=@spkh,sppp=@sppp,jj=@jj,jy=@jy,jytime=@jytime,spsize=@spsize,sm=@sm,abcl=@abcl  ,spjg_id=@spjg_id,xl_id=@xl_id where id=@id ", con);
            }
            else
            {
                command = new SQLiteCommand("INSERT INTO SPZL_Table (spmc,sptm,sphh, spgg,spdw,spdl_id, spjg_id,DJTime,xl_id,spkh,sppp,jj,jy,jytime,spsize,sm,abcl)  VALUES (@spmc,@sptm,@sphh, @spgg,@spdw,@spdl_id,@spjg_id,@DJTime,@xl_id,@spkh,@sppp,@jj,@jy,@jytime,@spsize,@sm,@abcl)", con);
            }
            try
            {


                if (sprkdata.spmc != null)
                {
                    command.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = sprkdata.spmc;
                }
                else
                {
                    // A null spmc is replaced with this fixed name, so the column is never empty
                    // from this method.
                    command.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value ="无名商品";
                }

                if (sprkdata.sptm != null)
                {
                    command.Parameters.Add("@sptm", DbType.String, 50, "sptm").Value = sprkdata.sptm;
                }
                else
                {
                    command.Parameters.Add("@sptm", DbType.String, 50, "sptm").Value = DBNull.Value;
                }

                if (sprkdata.sphh != null)
                {
                    command.Parameters.Add("@sphh", DbType.String, 50, "sphh").Value = sprkdata.sphh;
                }
                else
                {
                    command.Parameters.Add("@sphh", DbType.String, 50, "sphh").Value = DBNull.Value;
                }
                if (sprkdata.spgg != null)
                {
                    command.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = sprkdata.spgg;
                }
                else
                {
                    command.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = DBNull.Value;
                }

                if (sprkdata.spdw != null)
                {
                    command.Parameters.Add("@spdw", DbType.String, 50, "spdw").Value = sprkdata.spdw;
                }
                else
                {
                    command.Parameters.Add("@spdw", DbType.String, 50, "spdw").Value = DBNull.Value;
                }
                if (sprkdata.spdi_id != 0)
                {
                    command.Parameters.Add("@spdl_id", DbType.Int32, 4, "spdl_id").Value = sprkdata.spdi_id;
                }
                else
                {
                    command.Parameters.Add("@spdl_id", DbType.Int32, 4, "spdl_id").Value = 0;
                }


                if (sprkdata.spkh != null)
                {
                    command.Parameters.Add("@spkh", DbType.String, 50, "spkh").Value = sprkdata.spkh;
                }
                else
                {
                    command.Parameters.Add("@spkh", DbType.String, 50, "spkh").Value = DBNull.Value;
                }

                if (sprkdata.sppp != null)
                {
                    command.Parameters.Add("@sppp", DbType.String, 50, "sppp").Value = sprkdata.sppp;
                }
                else
                {
                    command.Parameters.Add("@sppp", DbType.String, 50, "sppp").Value = DBNull.Value;
                }

                if (sprkdata.jj != null)
                {
                    command.Parameters.Add("@jj", DbType.String, 50, "jj").Value = sprkdata.jj;
                }
                else
                {
                    command.Parameters.Add("@jj", DbType.String, 50, "jj").Value = DBNull.Value;
                }
                command.Parameters.Add("@jy", DbType.Boolean, 1, "jy").Value = sprkdata.jy;


                //条件判断
                if (sprkdata.jy)
                {
                    // jytime is sent only when jy is true; otherwise the column is set to NULL
                    // whatever jytime holds.
                    command.Parameters.Add("@jytime", DbType.DateTime, 4, "jytime").Value = sprkdata.jytime;
                }
                else
                {
                    command.Parameters.Add("@jytime", DbType.DateTime, 4, "jytime").Value = DBNull.Value;
                }

                if (sprkdata.spsize != null)
                {
                    command.Parameters.Add("@spsize", DbType.String, 50, "spsize").Value = sprkdata.spsize;
                }
                else
                {
                    command.Parameters.Add("@spsize", DbType.String, 50, "spsize").Value = DBNull.Value;
                }

                if (sprkdata.SM != null)
                {
                    command.Parameters.Add("@sm", DbType.String, 50, "sm").Value = sprkdata.SM;
                }
                else
                {
                    command.Parameters.Add("@sm", DbType.String, 50, "sm").Value = DBNull.Value;
                }
                if (sprkdata.spjg_id != 0)
                {
                    command.Parameters.Add("@spjg_id", DbType.Int32, 4, "spjg_id").Value = sprkdata.spjg_id;
                }
                else
                {
                    command.Parameters.Add("@spjg_id", DbType.Int32, 4, "spjg_id").Value = 0;
                }
                if (sprkdata.xl_id != 0)
                {
                    command.Parameters.Add("@xl_id", DbType.Int32, 4, "xl_id").Value = sprkdata.xl_id;
                }
                else
                {
                    command.Parameters.Add("@xl_id", DbType.Int32, 4, "xl_id").Value = 0;
                }

                command.Parameters.Add("@abcl", DbType.Boolean, 1, "abcl").Value = sprkdata.abcl;

                // The registration time is stored as yyyy-MM-dd HH:mm:ss text, the same format
                // CheckData produces, so text comparisons on time columns sort in date order.
                command.Parameters.Add("@DJTime", DbType.DateTime, 4, "DJTime").Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");


                // The UPDATE targets sprkdata.spzl_id; when an INSERT runs, this parameter is
                // unused.
                command.Parameters.Add("@id", DbType.Int32, 4, "id").Value = sprkdata.spzl_id;
                int ret = command.ExecuteNonQuery();
                return ret;
            }
            catch (Exception ) {  return 0; }
        }

        /// <summary>
        /// Links catalogue row spzlid to price row spjgid. Either id being 0 returns 0 without
        /// touching the database; otherwise the result is the number of rows updated, or 0 on
        /// error.
        /// </summary>
        public int SetSPZLForSPJGid(int spzlid, int spjgid)
        {
            SQLiteCommand command = null;
            if (spzlid == 0 || spjgid == 0)
            {
                return 0;
            }
            try
            {
                command = new SQLiteCommand("update SPZL_Table set  spjg_id=@spjg_id where id=@id ", con);

                command.Parameters.Add("@spjg_id", DbType.Int32, 4, "spjg_id").Value =spjgid ;
               
                command.Parameters.Add("@id", DbType.Int32, 4, "id").Value = spzlid;
                int ret = command.ExecuteNonQuery();
                return ret;
            }
            catch (Exception ) { return 0; }
        }
        /// <summary>
        /// Returns the largest id in SPZL_Table. On an empty table MAX yields one NULL row, and
        /// Convert.ToInt32 on DBNull throws into the catch, so an empty table and an error both
        /// give 0.
        /// </summary>
        public int GetNewSPZLid()
        {
            int id=0;
            string sql = "select max(id) as [id] FROM SPZL_Table";
            SQLiteCommand cmd = new SQLiteCommand(sql);
           try
            {
            cmd.Connection = con;
            cmd.CommandType = CommandType.Text;
            SQLiteDataReader myReader = cmd.ExecuteReader();
            if (!myReader.HasRows)
            {
                myReader.Close();
                return 0;
            }
            if (myReader.Read())
            {
                id = Convert.ToInt32(myReader["id"]);
            }
            myReader.Close();
            return id;
           }
            catch (Exception ) { return 0; }
        }

        /// <summary>
        /// With tj false, a new SPJG_Table row is inserted for sprkdata.spzl_id. With tj true, only
        /// SPLSJ, HYJ and SPZDLSJ of row spjg_id are updated. Zero prices fall back to splsj: splsj
        /// 10, zdlsj 0 and hyj1 8 give SPZDLSJ 10, HYJ 8 and SPDQZKJ 10. Returns the affected row
        /// count, or 0 on error.
        /// </summary>
        public int SetSPJG_Table(SPRKStruct sprkdata)
        {
            SQLiteCommand command = null;
            if (sprkdata.tj==false)
            {
                 command = new SQLiteCommand("INSERT INTO SPJG_Table (SPLSJ,HYJ,SPDQZKJ,SPZDLSJ,SPJGRQ,SPZPSM,jf,spzl_id,tj) VALUES (@SPLSJ,@HYJ,@SPDQZKJ,@SPZDLSJ,@SPJGRQ,@SPZPSM,@jf,@spzl_id,@tj)", con);
            }
            else
            {
                command = new SQLiteCommand("update SPJG_Table set  SPLSJ=@SPLSJ,HYJ=@HYJ,SPZDLSJ=@SPZDLSJ  where id=@id ", con);
            }
               
                     

            try
            {

                command.Parameters.Add("@SPLSJ", DbType.Double, 8, "SPLSJ").Value = sprkdata.splsj;
                if (sprkdata.zdlsj != 0)
                {
                    command.Parameters.Add("@SPZDLSJ", DbType.Double, 8, "SPZDLSJ").Value = sprkdata.zdlsj;
                }
                else
                {
                    command.Parameters.Add("@SPZDLSJ", DbType.Double, 8, "SPZDLSJ").Value = sprkdata.splsj;
                }
                if (sprkdata.spdqlsj != 0)
                {
                    command.Parameters.Add("@SPDQZKJ", DbType.Double, 8, "SPDQZKJ").Value = sprkdata.spdqlsj;
                }
                else
                {
                    command.Parameters.Add("@SPDQZKJ", DbType.Double, 8, "SPDQZKJ").Value = sprkdata.splsj;
                }
                if (sprkdata.hyj1 != 0)
                {
                    command.Parameters.Add("@HYJ", DbType.Double, 8, "HYJ").Value = sprkdata.hyj1;
                }
                else
                {
                    command.Parameters.Add("@HYJ", DbType.Double, 8, "HYJ").Value = sprkdata.splsj;
                }
                
                    // The price date is the current time as text in the same yyyy-MM-dd HH:mm:ss
                    // format used elsewhere in this class.
                    command.Parameters.Add("@SPJGRQ", DbType.DateTime, 4, "SPJGRQ").Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");


                    if (sprkdata.SPZPSM != null)
                    {
                        command.Parameters.Add("@SPZPSM", DbType.String, 50, "SPZPSM").Value = sprkdata.SPZPSM;
                    }
                    else
                    {
                        command.Parameters.Add("@SPZPSM", DbType.String, 50, "SPZPSM").Value = DBNull.Value;
                    }


                    command.Parameters.Add("@jf", DbType.Boolean, 1, "jf").Value = sprkdata.jf;
                    command.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = sprkdata.spzl_id;
                    command.Parameters.Add("@tj", DbType.Boolean, 1, "tj").Value = sprkdata.tj;
                    // Only the UPDATE uses @id; the INSERT ignores it and instead sends spzl_id,
                    // SPJGRQ, SPZPSM, jf and tj.
                    command.Parameters.Add("@id", DbType.Int32, 4, "id").Value = sprkdata.spjg_id;
                
                int ret = command.ExecuteNonQuery();
                return ret;
            }
            catch (Exception ) { return 0; }
        }



        /// <summary>
        /// Same pattern as GetNewSPZLid, for SPJG_Table: an empty table and an error both give 0.
        /// </summary>
        public int GetNewSPJGid()
        {
            int id = 0;
            string sql = "select max(id) as [id] FROM SPJG_Table";
            SQLiteCommand cmd = new SQLiteCommand(sql);
            try
            {
            cmd.Connection = con;
            cmd.CommandType = CommandType.Text;
            SQLiteDataReader myReader = cmd.ExecuteReader();
            if (!myReader.HasRows)
            {
                myReader.Close();
                return 0;
            }
            if (myReader.Read())
            {
                id = Convert.ToInt32(myReader["id"]);
            }
            myReader.Close();
            return id;
            }
            catch (Exception) { return 0; }
        }
        /// <summary>
        /// Inserts a zero-quantity CKYY 12 row for spzlid with all amounts 0. It then returns the
        /// largest id in SPCK_Table, read by a second query, or 0 if the insert affected nothing or
        /// anything threw. An empty mc or tm is stored as NULL.
        /// </summary>
        public int InsternullSPCK(int spzlid, string mc, string tm, int dlid, int xl_id)
        {
            try
            {
            string sql = "INSERT INTO SPCK_Table (spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,spdl_id,bztime,CKYY,SPLSJ,cbjhj,SPSL,SPJE,GHS_id,YGH_id,rkysw,sm,spqtls_id,rkd_id,xl_id)  VALUES (@spmc,@sptm,@sphh,@spdw,@spgg,@rkdh,@CKDateTime,@spzl_id,@spdl_id,@bztime,@CKYY,@SPLSJ,@cbjhj,@SPSL,@SPJE,@GHS_id,@YGH_id,@rkysw,@sm,@spqtls_id,@rkd_id,@xl_id)";
            using (SQLiteCommand command = new SQLiteCommand(sql, con))
            {
                if (!string.IsNullOrEmpty(mc))
                {
                    command.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = mc;
                }
                else
                {
                    command.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = DBNull.Value;
                }
                if (!string.IsNullOrEmpty(tm))
                {
                    command.Parameters.Add("@sptm", DbType.String, 50, "sptm").Value =tm;
                }
                else
                {
                    command.Parameters.Add("@sptm", DbType.String, 50, "sptm").Value = DBNull.Value;
                }

                    command.Parameters.Add("@sphh", DbType.String, 50, "sphh").Value = DBNull.Value;

                command.Parameters.Add("@spdw", DbType.String, 50, "spdw").Value = DBNull.Value;


                    command.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = DBNull.Value;

                command.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value = DBNull.Value;

                command.Parameters.Add("@CKDateTime", DbType.DateTime, 4, "CKDateTime").Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");


                command.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = spzlid;


                command.Parameters.Add("@spdl_id", DbType.Int32, 4, "spdl_id").Value = dlid;

                    command.Parameters.Add("@bztime", DbType.DateTime, 4, "bztime").Value = DBNull.Value;
                // GetSPCRKMX hides CKYY 12 rows whose SPSL is 0, so this placeholder row does not
                // appear in that detail list. GetPJJHJ does read CKYY 12 rows, however.
                command.Parameters.Add("@CKYY", DbType.Int32, 4, "CKYY").Value = 12;
                command.Parameters.Add("@SPLSJ", DbType.Double, 8, "SPLSJ").Value = 0;
                command.Parameters.Add("@cbjhj", DbType.Double, 8, "cbjhj").Value =0;

                command.Parameters.Add("@SPSL", DbType.Double, 8, "SPSL").Value = 0;
                command.Parameters.Add("@SPJE", DbType.Double, 8, "SPJE").Value =0;
                command.Parameters.Add("@GHS_id", DbType.Int32, 4, "GHS_id").Value =0;
                command.Parameters.Add("@YGH_id", DbType.Int32, 4, "YGH_id").Value = 0;
                command.Parameters.Add("@rkysw", DbType.Boolean, 1, "rkysw").Value=false;
                command.Parameters.Add("@sm", DbType.String, 500, "sm").Value = DBNull.Value;
                command.Parameters.Add("@spqtls_id", DbType.Int32, 4, "spqtls_id").Value = DBNull.Value;
                command.Parameters.Add("@rkd_id", DbType.Int32, 4, "rkd_id").Value = DBNull.Value;
                command.Parameters.Add("@xl_id", DbType.Int32, 4, "xl_id").Value = xl_id;
                if (command.ExecuteNonQuery() == 0)
                {
                    return 0;
                }
            }

            int maxid = 0;

            sql = string.Format("select max(id) as [id] FROM SPCK_Table");
            using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
            {
            SQLiteDataReader myReader = cmd.ExecuteReader();
            if (!myReader.HasRows)
            {
                myReader.Close();
                return 0;
            }
            while (myReader.Read())
            {
                maxid = Convert.ToInt32(myReader["id"]);
            }
            myReader.Close();
            return maxid;
            }
            }
            catch (Exception ) { return 0; }
        }
        /// <summary>
        /// Inserts a CKYY 12 opening-stock row for an existing catalogue entry. spzl_id 0 returns 0
        /// without writing. The quantity is kc at unit cost pjjj, and the amount is rounded with
        /// +0.001: pjjj 2.5 and kc 4 give 10.001, stored as 10.00. Returns the largest id in
        /// SPCK_Table after the insert, or 0.
        /// </summary>
        public int InsternullSPCK(SPRKStruct sprkdata,double kc)
        {
            try
            {
                if (sprkdata.spzl_id == 0)
                {
                    return 0;
                }
            string sql = "INSERT INTO SPCK_Table (spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,spdl_id,bztime,CKYY,SPLSJ,cbjhj,SPSL,SPJE,GHS_id,YGH_id,rkysw,sm,spqtls_id,rkd_id,xl_id,spsize,spkh)  VALUES (@spmc,@sptm,@sphh,@spdw,@spgg,@rkdh,@CKDateTime,@spzl_id,@spdl_id,@bztime,@CKYY,@SPLSJ,@cbjhj,@SPSL,@SPJE,@GHS_id,@YGH_id,@rkysw,@sm,@spqtls_id,@rkd_id,@xl_id,@spsize,@spkh)";
            using (SQLiteCommand command = new SQLiteCommand(sql, con))
            {
                if (!string.IsNullOrEmpty(sprkdata.spmc))
                {
                    command.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = sprkdata.spmc;
                }
                else
                {
                    command.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = DBNull.Value;
                }
                if (!string.IsNullOrEmpty(sprkdata.sptm))
                {
                    command.Parameters.Add("@sptm", DbType.String, 50, "sptm").Value = sprkdata.sptm;
                }
                else
                {
                    command.Parameters.Add("@sptm", DbType.String, 50, "sptm").Value = DBNull.Value;
                }
               
                    if (!string.IsNullOrEmpty(sprkdata.sphh))
                    {
                        command.Parameters.Add("@sphh", DbType.String, 50, "sphh").Value = sprkdata.sphh;
                    }
                    else
                    {
                        command.Parameters.Add("@sphh", DbType.String, 50, "sphh").Value = DBNull.Value;
                    }
               

                if (!string.IsNullOrEmpty(sprkdata.spdw))
                {
                    command.Parameters.Add("@spdw", DbType.String, 50, "spdw").Value = sprkdata.spdw;
                }
                else
                {
                    command.Parameters.Add("@spdw", DbType.String, 50, "spdw").Value = DBNull.Value;
                }


                if (!string.IsNullOrEmpty(sprkdata.spgg))
                {
                    command.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = sprkdata.spgg;
                }
                else
                {
                    command.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = DBNull.Value;
                }
                // rkdh gets the fixed text only when kc is positive; a zero or negative opening
                // quantity leaves it NULL.
                if (kc > 0)
                {
                    command.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value ="初始值";
                }
                else
                {
                    command.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value = DBNull.Value;
                }

                command.Parameters.Add("@CKDateTime", DbType.DateTime, 4, "CKDateTime").Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");


                command.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = sprkdata.spzl_id;


                command.Parameters.Add("@spdl_id", DbType.Int32, 4, "spdl_id").Value = sprkdata.spdi_id;


                command.Parameters.Add("@bztime", DbType.DateTime, 4, "bztime").Value = DBNull.Value;

                command.Parameters.Add("@CKYY", DbType.Int32, 4, "CKYY").Value = 12;
                command.Parameters.Add("@SPLSJ", DbType.Double, 8, "SPLSJ").Value = 0;
                // The cost stored here is sprkdata.pjjj; cbjhj from the struct is not used by this
                // overload.
                command.Parameters.Add("@cbjhj", DbType.Double, 8, "cbjhj").Value = sprkdata.pjjj;
                command.Parameters.Add("@SPSL", DbType.Double, 8, "SPSL").Value =kc ;
                command.Parameters.Add("@SPJE", DbType.Double, 8, "SPJE").Value = Math.Round(sprkdata.pjjj * kc + 0.001, 2);
                command.Parameters.Add("@GHS_id", DbType.Int32, 4, "GHS_id").Value = 0;
                command.Parameters.Add("@YGH_id", DbType.Int32, 4, "YGH_id").Value = 0;
                command.Parameters.Add("@rkysw", DbType.Boolean, 1, "rkysw").Value = false;
                command.Parameters.Add("@sm", DbType.String, 500, "sm").Value ="初始库存";


                command.Parameters.Add("@spqtls_id", DbType.Int32, 4, "spqtls_id").Value = DBNull.Value;
              

                command.Parameters.Add("@rkd_id", DbType.Int32, 4, "rkd_id").Value = DBNull.Value;
              
                command.Parameters.Add("@xl_id", DbType.Int32, 4, "xl_id").Value = sprkdata.xl_id;
                if (!string.IsNullOrEmpty(sprkdata.spsize))
                {
                    command.Parameters.Add("@spsize", DbType.String, 50, "spsize").Value = sprkdata.spsize;
                }
                else
                {
                    command.Parameters.Add("@spsize", DbType.String, 50, "spsize").Value = DBNull.Value;
                }
                if (!string.IsNullOrEmpty(sprkdata.spkh))
                {
                    command.Parameters.Add("@spkh", DbType.String, 50, "spkh").Value = sprkdata.spkh;
                }
                else
                {
                    command.Parameters.Add("@spkh", DbType.String, 50, "spkh").Value = DBNull.Value;
                }
                if (command.ExecuteNonQuery() == 0)
                {
                    return 0;
                }
            }

            int maxid = 0;

            string sql2 = string.Format("select max(id) as [id] FROM SPCK_Table");
            using (SQLiteCommand cmd = new SQLiteCommand(sql2, con))
            {
            SQLiteDataReader myReader = cmd.ExecuteReader();
            if (!myReader.HasRows)
            {
                myReader.Close();
                return 0;
            }
            while (myReader.Read())
            {
                maxid = Convert.ToInt32(myReader["id"]);
            }
            myReader.Close();
            return maxid;
            }
            }
            catch (Exception ) { return 0; }
        }

        /// <summary>
        /// Copies the pending row at 0-based index sprktemp_tablerow into SPCK_Table as a CKYY 1
        /// record. Employee, supplier, document number, time and rkd_id come from the arguments.
        /// Returns the largest id in SPCK_Table afterwards, or 0 on failure, and SPRK treats 0 as
        /// the signal to stop.
        /// </summary>
        int InsterSPCK(int sprktemp_tablerow,int ygid,string rkdh,int ghsid,string rkdata,int rkd_id)
        {

            int rukuid = sprktemp_tablerow;
            try
            {
            string sql = "INSERT INTO SPCK_Table (spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,spdl_id,bztime,CKYY,SPLSJ,cbjhj,SPSL,SPJE,GHS_id,YGH_id,rkysw,sm,spqtls_id,xsje,xscb,rkd_id,sctime,xl_id,spsize,spkh)  VALUES (@spmc,@sptm,@sphh,@spdw,@spgg,@rkdh,@CKDateTime,@spzl_id,@spdl_id,@bztime,@CKYY,@SPLSJ,@cbjhj,@SPSL,@SPJE,@GHS_id,@YGH_id,@rkysw,@sm,@spqtls_id,@xsje,@xscb,@rkd_id,@sctime,@xl_id,@spsize,@spkh)";

            using (SQLiteCommand command = new SQLiteCommand(sql, con))
            {
                     // Row values are passed through unchanged, so DBNull in the pending row
                     // becomes NULL in the database.
                     command.Parameters.Add("@spmc", DbType.String, 50, "spmc").Value = sprktemp_table.Rows[rukuid]["spmc"];
               
                    command.Parameters.Add("@sptm", DbType.String, 50, "sptm").Value = sprktemp_table.Rows[rukuid]["sptm"];
               

               
                    command.Parameters.Add("@sphh", DbType.String, 50, "sphh").Value = sprktemp_table.Rows[rukuid]["sphh"];
               
                

               
                    command.Parameters.Add("@spdw", DbType.String, 50, "spdw").Value = sprktemp_table.Rows[rukuid]["spdw"];
              
                   

               
                    command.Parameters.Add("@spgg", DbType.String, 50, "spgg").Value = sprktemp_table.Rows[rukuid]["spgg"];
               


                if (string.IsNullOrEmpty(rkdh) )
                {
                    command.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value = DBNull.Value;
                }
                else
                {
                    command.Parameters.Add("@rkdh", DbType.String, 50, "rkdh").Value = rkdh;
                }

                // rkdata is parsed and reformatted by CheckData; empty or unparsable text stores a
                // NULL time. GetRKTB and GetSPCRKMX filter by CKDateTime, so such a row falls
                // outside every date range.
                command.Parameters.Add("@CKDateTime", DbType.DateTime, 4, "CKDateTime").Value = CheckData(rkdata);

                command.Parameters.Add("@spzl_id", DbType.Int32, 4, "spzl_id").Value = Convert.ToInt32(sprktemp_table.Rows[rukuid]["spzl_id"]);


                command.Parameters.Add("@spdl_id", DbType.Int32, 4, "spdl_id").Value = sprktemp_table.Rows[rukuid]["spdl_id"];


                command.Parameters.Add("@bztime", DbType.DateTime, 4, "bztime").Value = sprktemp_table.Rows[rukuid]["bztime"];
               
                command.Parameters.Add("@CKYY", DbType.Int32, 4, "CKYY").Value = 1;
                command.Parameters.Add("@SPLSJ", DbType.Double, 8, "SPLSJ").Value = 0;
                command.Parameters.Add("@cbjhj", DbType.Double, 8, "cbjhj").Value = sprktemp_table.Rows[rukuid]["cbjhj"];


                command.Parameters.Add("@SPSL", DbType.Double, 8, "SPSL").Value = sprktemp_table.Rows[rukuid]["SPSL"];
                command.Parameters.Add("@SPJE", DbType.Double, 8, "SPJE").Value = Convert.ToDouble(sprktemp_table.Rows[rukuid]["SPJE"]);

                command.Parameters.Add("@xsje", DbType.Double, 8, "xsje").Value =0;
                command.Parameters.Add("@xscb", DbType.Double, 8, "xscb").Value = 0;

                command.Parameters.Add("@GHS_id", DbType.Int32, 4, "GHS_id").Value =ghsid;


                command.Parameters.Add("@YGH_id", DbType.Int32, 4, "YGH_id").Value = ygid; //员工的索引


                command.Parameters.Add("@rkysw", DbType.Boolean, 1, "rkysw").Value = false;


                command.Parameters.Add("@sm", DbType.String, 500, "sm").Value = sprktemp_table.Rows[rukuid]["sm"];


                    command.Parameters.Add("@spqtls_id", DbType.Int32, 4, "spqtls_id").Value = DBNull.Value;

                // An rkd_id of 0 is stored as NULL rather than 0.
                if (rkd_id != 0)
                {
                    command.Parameters.Add("@rkd_id", DbType.Int32, 4, "rkd_id").Value = rkd_id;
                }
                else
                {
                    command.Parameters.Add("@rkd_id", DbType.Int32, 4, "rkd_id").Value = DBNull.Value;
                }

                command.Parameters.Add("@sctime", DbType.DateTime, 4, "sctime").Value = sprktemp_table.Rows[rukuid]["sctime"];
                
                command.Parameters.Add("@xl_id", DbType.Int32, 4, "xl_id").Value = sprktemp_table.Rows[rukuid]["xl_id"];


           
                command.Parameters.Add("@spkh", DbType.String, 50, "spkh").Value =sprktemp_table.Rows[rukuid]["spkh"] ;


                
                     command.Parameters.Add("@spsize", DbType.String, 50, "spsize").Value = sprktemp_table.Rows[rukuid]["spsize"];


                if (command.ExecuteNonQuery() == 0)
                {
                    return 0;
                }
            }
            {
                int maxid = 0;

                string sql2 = string.Format("select max(id) as [id] FROM SPCK_Table");
                using (SQLiteCommand cmd = new SQLiteCommand(sql2, con))
                {
                    SQLiteDataReader myReader = cmd.ExecuteReader();
                    if (!myReader.HasRows)
                    {
                        myReader.Close();
                        return 0;
                    }
                    while (myReader.Read())
                    {
                        maxid = Convert.ToInt32(myReader["id"]);
                    }
                    myReader.Close();
                    return maxid;
                }
            }
            }
            catch (Exception ) { return 0; }
        }
        /// <summary>
        /// Returns the stock on hand as the sum of SPSL over every row for spzl_id. Outgoing rows
        /// are stored with a negative quantity (see SetCRKValue), so they are subtracted. If no row
        /// exists, SUM gives NULL, the conversion throws, and the result is 0.
        /// </summary>
        double GetKC(int spzl_id)
        {
            try
            {
            double d = 0;
            string sql = string.Format("select sum(SPSL) as kc  FROM spck_table where spzl_id={0}", spzl_id.ToString());
            SQLiteCommand cmd = new SQLiteCommand();
            cmd.Connection = con;
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sql;
            SQLiteDataReader myReader = cmd.ExecuteReader();
            if (!myReader.HasRows)
            {
                myReader.Close();
                return 0;
            }
            if (myReader.Read())
            {
                d = Convert.ToDouble(myReader["kc"]);
            }
            myReader.Close();
            return d;
            }
            catch (Exception ) { return 0; }
        }
        /// <summary>
        /// Reads the stored pjjj of catalogue row spzl_id. A missing row, a NULL pjjj or an error
        /// all give 0.
        /// </summary>
        double GetPjjj(int spzl_id)
        {
            try
            {
            double d = 0;

            string sql = string.Format("select pjjj   FROM spzl_table where id={0}", spzl_id.ToString());
            SQLiteCommand cmd = new SQLiteCommand();
            cmd.Connection = con;
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sql;
            SQLiteDataReader myReader = cmd.ExecuteReader();
            if (!myReader.HasRows)
            {
                myReader.Close();
                return 0;
            }
            if (myReader.Read())
            {
                d = Convert.ToDouble(myReader["pjjj"]);
            }
            myReader.Close();
            return d;
            }
            catch (Exception ) { return 0; }
        }

        /// <summary>
        /// Computes the weighted average cost after receiving rksl units worth rkje, stores it in
        /// spzl_table.pjjj and returns it. For example, stock 10 at 5 plus 10 more worth 60 gives
        /// (50 + 60) / 20 = 5.5. kc is read from spck_table, so the incoming row must not be in the
        /// table yet or its quantity is counted twice. rksl 0 returns the old pjjj and writes
        /// nothing.
        /// </summary>
        double JSpjjj(int spzl_id, double rkje, double rksl)
        {
            try
            {
            double pjjj = GetPjjj(spzl_id);
            double kc = GetKC(spzl_id);
            if (rksl == 0)
            {
                return pjjj;
            }

            // If kc + rksl is 0 while rksl is not, the double division gives infinity or NaN
            // rather than throwing, and that value is written to pjjj.
            pjjj = Math.Round((kc * pjjj + rkje) / (kc + rksl), 2);

            SQLiteCommand command = null;

            command = new SQLiteCommand("update spzl_table set  pjjj=@pjjj where id=@id ", con);

            command.Parameters.Add("@pjjj", DbType.Double, 8, "pjjj").Value = pjjj;
            command.Parameters.Add("@id", DbType.Int32, 4, "id").Value = spzl_id;
            command.ExecuteNonQuery();

           

            return pjjj;
            }
            catch (Exception ) { return 0; }
        }
        /// <summary>
        /// Commits every live pending row in table order. rtn becomes the 1-based position of the
        /// last row written, and the first failed insert stops the loop with 0. There is no
        /// transaction here, so rows written before a failure stay in the database. The pending
        /// table is not cleared afterwards.
        /// </summary>
        public int SPRK(int ygh, int ghsid, string rkdh, string rkdata,int rkd_id)
        {

            try
            {
            int rtn = 0;
            for (int sprktemp_tablerow = 0; sprktemp_tablerow < sprktemp_table.Rows.Count; sprktemp_tablerow++)
            {

                // Deleted and Detached rows are skipped, so a row removed from the grid is never
                // written.
                if (sprktemp_table.Rows[sprktemp_tablerow].RowState == DataRowState.Detached || sprktemp_table.Rows[sprktemp_tablerow].RowState == DataRowState.Deleted)
                {
                    continue;
                }
             
                // These values are read before the insert so they can be passed to SPCKRKClass for
                // the same row.
                int spzl_id = Convert.ToInt32(sprktemp_table.Rows[sprktemp_tablerow]["spzl_id"]);
                double spje = Convert.ToDouble(sprktemp_table.Rows[sprktemp_tablerow]["SPJE"]);
                double spsl = Convert.ToDouble(sprktemp_table.Rows[sprktemp_tablerow]["SPSL"]);
                int id = InsterSPCK(sprktemp_tablerow, ygh, rkdh, ghsid, rkdata,rkd_id);
                if (id == 0)
                {
                    rtn = 0;
                    break;
                }
                rtn = sprktemp_tablerow+1;
                // A new SPCKRKClass is created and disposed for each committed row, using the same
                // connection.
                using (SPCKRKClass ckrkc = new SPCKRKClass(spzl_id, con))
                {
                    ckrkc.TZSpjeForZeor(spzl_id, spsl, spje);
                }

            }
            return rtn;
            }
            catch (Exception ) { return 0; }
        }

        /// <summary>
        /// Returns the cbjhj of the newest CKYY 1 or CKYY 12 row for spzlid and writes that row's
        /// supplier to ghs_id, with NULL giving 0. CKDateTime is stored as yyyy-MM-dd HH:mm:ss
        /// text, so sorting it descending puts the latest row first. With no rows, or on error, it
        /// returns 0 and leaves ghs_id unchanged.
        /// </summary>
        public double GetPJJHJ(int spzlid, ref int ghs_id)
        {
            double jhj =0;
            try
            {
            string sql = string.Format("select  SPCK_Table.cbjhj,SPCK_Table.GHS_id  from SPCK_Table where SPCK_Table.spzl_id={0} and (SPCK_Table.CKYY=1 or SPCK_Table.CKYY=12) order by CKDateTime desc", spzlid.ToString());
            using (SQLiteCommand mycom = new SQLiteCommand(sql, con))
            {
                SQLiteDataReader myreader = mycom.ExecuteReader();
                if (!myreader.HasRows)
                {
                    myreader.Close();
                    return 0;
                }
                if (myreader.Read())
                {
                    jhj = Convert.ToDouble(myreader["cbjhj"]);
                    if (myreader["GHS_id"] != System.Convert.DBNull)
                    {
                        ghs_id = Convert.ToInt32(myreader["GHS_id"]);
                    }
                    else
                    {
                        ghs_id = 0;
                    }
                }
                myreader.Close();
                return jhj;
            }
            }
            catch (Exception ) { return 0; }

        }
        /// <summary>
        /// Clears sprktemp_table and refills it with CKYY 1 rows. With czff 0, the query is chosen
        /// by whether rkdh is empty and whether ghsid is 0; a non-empty rkdh matches sptm or sphh
        /// exactly, or any part of spmc. czff 1 ignores the dates and matches rkdh exactly. czff 2
        /// covers only an empty rkdh. Other combinations choose no query. Returns the table, or
        /// null on error.
        /// </summary>
        public DataTable GetRKTB(string startdate, string enddate, string rkdh, int ghsid,int czff)
        {
            sprktemp_table.Clear();
            try
            {
                string sql = null;
                if (czff == 0)
                {
                    if (string.IsNullOrEmpty(rkdh) && ghsid == 0)
                    {
                        // Only the two variants without a supplier filter add the YGH column from
                        // LSH_Table, so the result's columns depend on ghsid.
                        sql = "SELECT id,spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,bztime,cbjhj,SPSL,SPJE as [SPJE],GHS_id,rkysw,sm,sctime, (select GHS from GHS_Table where GHS_Table.id=spck_table.GHS_id) as [GHS]  ,(select ygh from LSH_Table where LSH_Table.ind=spck_table.YGH_id) as [YGH]   from spck_table where CKDateTime between @starttime and @endtime and CKYY=1     order by CKDateTime,rkdh ";
                    }

                    if (!string.IsNullOrEmpty(rkdh) && ghsid == 0)
                    {
                        sql = "SELECT id,spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,bztime,cbjhj,SPSL,SPJE as [SPJE],GHS_id,rkysw,sm,sctime, (select GHS from GHS_Table where GHS_Table.id=spck_table.GHS_id) as [GHS]  ,(select ygh from LSH_Table where LSH_Table.ind=spck_table.YGH_id) as [YGH]   from spck_table where CKDateTime between @starttime and @endtime and CKYY=1 and (sptm=@rkdh or sphh=@rkdh or spmc like '%' || @rkdh || '%')    order by CKDateTime,rkdh ";
                    }
                    if (!string.IsNullOrEmpty(rkdh) && ghsid != 0)
                    {
                        sql = string.Format("SELECT id,spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,bztime,cbjhj,SPSL,SPJE as [SPJE],GHS_id,rkysw,sm,sctime, (select GHS from GHS_Table where GHS_Table.id=spck_table.GHS_id) as [GHS]   from spck_table where CKDateTime between @starttime and @endtime and CKYY=1 and (sptm=@rkdh  or sphh=@rkdh or spmc like '%' || @rkdh || '%') and  GHS_id={0}  order by CKDateTime,rkdh ", ghsid);
                    }
                    if (string.IsNullOrEmpty(rkdh) && ghsid != 0)
                    {
                        sql = string.Format("SELECT id,spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,bztime,cbjhj,SPSL,SPJE as [SPJE],GHS_id,rkysw,sm,sctime, (select GHS from GHS_Table where GHS_Table.id=spck_table.GHS_id) as [GHS]   from spck_table where CKDateTime between @starttime and @endtime and CKYY=1 and  GHS_id={0}  order by CKDateTime,rkdh ", ghsid);
                    }
                }
                if (czff == 1)
                {
                    sql = "SELECT id,spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,bztime,cbjhj,SPSL,SPJE as [SPJE],GHS_id,rkysw,sm,sctime, (select GHS from GHS_Table where GHS_Table.id=spck_table.GHS_id) as [GHS]   from spck_table where   CKYY=1  and rkdh=@rkdh   order by CKDateTime,rkdh ";
                }
                if (czff == 2)
                {
                    if (string.IsNullOrEmpty(rkdh) && ghsid != 0)
                    {
                        sql = string.Format("SELECT id,spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,bztime,cbjhj,SPSL,SPJE as [SPJE],GHS_id,rkysw,sm,sctime, (select GHS from GHS_Table where GHS_Table.id=spck_table.GHS_id) as [GHS]   from spck_table where CKDateTime between @starttime and @endtime and CKYY=1 and  GHS_id={0}  order by CKDateTime,rkdh ", ghsid);
                    }
                    if (string.IsNullOrEmpty(rkdh) && ghsid == 0)
                    {
                        sql = "SELECT id,spmc,sptm,sphh,spdw,spgg,rkdh,CKDateTime,spzl_id,bztime,cbjhj,SPSL,SPJE as [SPJE],GHS_id,rkysw,sm,sctime, (select GHS from GHS_Table where GHS_Table.id=spck_table.GHS_id) as [GHS]   from spck_table where CKDateTime between @starttime and @endtime and CKYY=1     order by CKDateTime,rkdh ";
                    }
                 
                }
                SQLiteDataAdapter mda = new SQLiteDataAdapter(sql, con);
                // The dates are expected as yyyy-MM-dd. Appending 00:00:00 and 23:59:59 makes the
                // text BETWEEN cover both whole days against stored values in yyyy-MM-dd HH:mm:ss
                // form.
                mda.SelectCommand.Parameters.AddWithValue("@starttime", startdate + " 00:00:00");
                mda.SelectCommand.Parameters.AddWithValue("@endtime", enddate + " 23:59:59");
                // @rkdh is always bound; a null rkdh becomes an empty string, so the spmc LIKE
                // test becomes '%%' and matches any non-null spmc.
                mda.SelectCommand.Parameters.AddWithValue("@rkdh", rkdh ?? string.Empty);
                mda.Fill(sprktemp_table);
                return sprktemp_table;
            }
            catch (Exception )
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the id of the row at 0-based index selrow, which after GetRKTB is the database
        /// id of that record. An index past the end or a Deleted or Detached row gives 0. A
        /// negative index is not checked and throws.
        /// </summary>
        public int GetRowRKid(int selrow)
        {
            if (sprktemp_table.Rows.Count <= selrow)
            {
                return 0;
            }
            if (sprktemp_table.Rows[selrow].RowState == DataRowState.Deleted || sprktemp_table.Rows[selrow].RowState == DataRowState.Detached)
            {
                return 0;
            } 
          return Convert.ToInt32(sprktemp_table.Rows[selrow]["id"]);
        }
        /// <summary>
        /// Turns date text into yyyy-MM-dd HH:mm:ss so stored times compare correctly as text.
        /// Convert.ToDateTime uses the current culture, so the accepted input formats follow the
        /// machine settings. Null, empty or unparsable text gives DBNull.Value.
        /// </summary>
        object CheckData(string data)
        {
            try
            {
                if (string.IsNullOrEmpty(data))
                {
                    return DBNull.Value;
                }
                return Convert.ToDateTime(data).ToString("yyyy-MM-dd HH:mm:ss");
            }
            catch (Exception )
            {
                return DBNull.Value;
            }
        }
        /// <summary>
        /// Rewrites quantity, cost, amount, bztime and sm of spck_table row rkid. The amount is
        /// recomputed from the arguments: sl 3 and jhj 1.335 give 4.01. Returns true only when a
        /// row was changed; an unknown id or an error gives false.
        /// </summary>
        public bool SetRowRK(int rkid, double sl, double jhj, string bztime, string sm)
        {
            try
            {
                SQLiteCommand command = new SQLiteCommand();
                string sql = "update spck_table set SPSL=@SPSL,cbjhj=@cbjhj,SPJE=@SPJE,bztime=@bztime,sm=@sm where id=@id ";
                command.Connection = con;
                command.CommandText = sql;

                command.Parameters.Add("@SPSL", DbType.Double, 8, "SPSL").Value =sl;
                command.Parameters.Add("@cbjhj", DbType.Double, 8, "cbjhj").Value =Math.Round(jhj+0.001,2);
                command.Parameters.Add("@SPJE", DbType.Double, 8, "SPJE").Value =Math.Round(sl*jhj+0.001,2);

                command.Parameters.Add("@bztime", DbType.DateTime, 4, "bztime").Value = CheckData(bztime);
                command.Parameters.Add("@bztime", DbType.String, 50, "bztime").Value =bztime;
                command.Parameters.Add("@sm", DbType.String, 50, "sm").Value = sm;
                command.Parameters.Add("@id", DbType.Int32, 4, "id").Value = rkid;
                if (command.ExecuteNonQuery() > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ) { return false; }
        }
        /// <summary>
        /// Deletes spck_table row rkid. It returns true whenever no exception occurs, including
        /// when no row had that id.
        /// </summary>
        public bool DelRowRK(int rkid)
        {
            try
            {

                string sql = string.Format("delete from spck_table where id={0}", rkid.ToString());
                SQLiteCommand command = new SQLiteCommand(sql, con);
                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception ) { return false; }
        }
        /// <summary>
        /// Sets rkysw on row rkid. Returns true only when a row was updated.
        /// </summary>
        public bool SetRowSW(int rkid, bool ysw)
        {
            try
            {
                SQLiteCommand command = new SQLiteCommand();
                string sql = "update spck_table set rkysw=@rkysw where id=@id ";
                command.Connection = con;
                command.CommandText = sql;

                command.Parameters.Add("@rkysw", DbType.Boolean, 1, "rkysw").Value = ysw;
                command.Parameters.Add("@id", DbType.Int32, 4, "id").Value = rkid;
                if (command.ExecuteNonQuery() > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ) { return false; }
        }
        /// <summary>
        /// Returns the same shared table as GetTempRKTB.
        /// </summary>
        public DataTable GetCurRKTB()
        {
            return sprktemp_table;
        }

        /// <summary>
        /// Lists the incoming rows for one catalogue entry (CKYY 1, 6, 9, 10 or 13) with employee
        /// and supplier names. Left joins keep rows that have no matching employee or supplier.
        /// Null or blank dates return null before the table is touched, while spzl_id 0 returns
        /// null after the table has been cleared.
        /// </summary>
        public DataTable GetSPRKTB(string starttime, string endtime, int spzl_id)
        {
            if (starttime == null || endtime == null || starttime.Trim().Length == 0 || endtime.Trim().Length == 0)
            {
                return null;
            }
            sprktemp_table.Clear();
            try
            {
                string sql = null;
                if (spzl_id==0)
                {
                    return null;
                }
                sql = string.Format(" Select spck_table.[id],[spmc],[sptm],spck_table.[sphh] as [sphh],[CKDateTime],[CKYY],[cbjhj],[SPSL],[SPJE] as [SPJE],[YGH_id],spck_table.[sm],spck_table.[rkdh] ,LSH_TABLE.[ygh] as [ygh] ,GHS_TABLE.[GHS] as [GHS] ,spck_table.[bztime] ,spck_table.[rkysw]  From spck_table    left join LSH_TABLE  on LSH_TABLE.[ind]=spck_table.[YGH_id] left join GHS_TABLE on GHS_TABLE.[id]=spck_table.[GHS_id] where spck_table.[spzl_id]={0} and spck_table.[CKDateTime]  between @starttime and @endtime  and (spck_table.[CKYY]=1 or  spck_table.[CKYY]=6 or spck_table.[CKYY]=9 or spck_table.[CKYY]=10 or spck_table.[CKYY]=13)  ", spzl_id.ToString());



                SQLiteDataAdapter mda = new SQLiteDataAdapter(sql, con);
                mda.SelectCommand.Parameters.AddWithValue("@starttime", starttime);
                // Only the end date gets a time suffix. A date-only start string sorts before
                // every stored time on that day, so the whole first day is included.
                mda.SelectCommand.Parameters.AddWithValue("@endtime", endtime + " 23:59:59");
                mda.Fill(sprktemp_table);
                return sprktemp_table;
            }
            catch (Exception )
            {
                if (ent != null)
                {
                    ent.Set();
                }
                return null;
            }
        }

        /// <summary>
        /// Builds a per-row ledger for one catalogue entry over a date range: each row's incoming
        /// figures, outgoing figures and running balances, plus a description. Input checks and the
        /// clearing of the table match GetSPRKTB. On error it signals ent and returns null.
        /// </summary>
        public DataTable GetSPCRKMX(string starttime, string endtime, int spzl_id)
        {
            if (starttime == null || endtime == null || starttime.Trim().Length == 0 || endtime.Trim().Length == 0)
            {
                return null;
            }
            sprktemp_table.Clear();
            try
            {
                string sql = null;
                if (spzl_id == 0)
                {
                    return null;
                }
             // Each row a is joined to itself twice: as b only when its CKYY is an incoming code,
             // and as c only when it is an outgoing code. This fills either the rksl columns or
             // the cksl columns. Outgoing quantities are stored negative and shown negated, so
             // SPSL -2 with xsje 30 gives cksl 2 and ckxsjg 15. jc sums SPSL over rows with
             // CKDateTime up to a's, so rows sharing a timestamp share one running total. jcje
             // also counts every CKYY 12 row regardless of its time, and jcjg is jcje divided by
             // jc, or 0 when jc is 0.
             sql=string.Format(  " select a.id,a.[spmc],a.[CKDateTime],a.[rkdh],round(b.[SPSL],3) as [rksl], b.cbjhj as jhj,b.[SPJE] as rkje,-c.[SPSL] as [cksl] ,(case c.[SPSL] when 0 then 0 else -round(c.[xsje]/c.[SPSL],2) end) as ckxsjg ,round(c.[xsje],2) as [ckxsje],c.xscb as ckcb ,(case c.[SPSL] when 0 then 0 else -round(c.[xscb]/c.[SPSL],2) end) as ckcbjg ,b.[bztime],b.[rkysw] ,(select round(sum(d.[SPSL]),3) from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]={0}) as jc ,(select sum(round(d.[SPJE],2)) from spck_table as d where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]={0}) as jcje ,case (select sum(d.[SPSL]) from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]={0})  when 0 then 0 else round( (select sum(d.[SPJE]) from spck_table as d where (d.[CKDateTime]<=a.[CKDateTime] or d.[CKYY]=12) and d.[spzl_id]={0})/   (select sum(d.[SPSL]) from spck_table as d where d.[CKDateTime]<=a.[CKDateTime] and d.[spzl_id]={0}),2) end as jcjg ,ifnull(a.sm,(case a.[CKYY] when 3 then '报废出库' when 5 then '盘亏出库' when 6 then '客户退货入库' when 7 then '采购退货'  when 8 then '拆零组合出库' when 9 then '拆零组合入库' when 10 then '盘盈' when 11 then '前台换货入库' when 13 then '其它原因入库' when 14 then '其它原因出库' when 1 then '采购入库' when 2 then '销售出库' when 12 then ( case a.SPSL*a.SPJE when 0 then  '进价调整' else '初始库存'  end) end )) as [sm]   from spck_table as a left join  spck_table  as b on b.[id]=a.id  and (b.CKYY=1 or b.CKYY=7 or b.[CKYY]=8  or b.CKYY=9 or b.CKYY=10 or b.CKYY=13 or b.CKYY=12) left join spck_table as c on c.id=a.id and (c.[CKYY]=2 or c.[CKYY]=3 or c.[CKYY]=5 or c.[CKYY]=6 or c.[CKYY]=14  or c.[CKYY]=11  or c.[CKYY]=14) where  a.[spzl_id]={0} and a.[CKDateTime] between @starttime and @endtime and (case a.[CKYY] when 12 then (case a.SPSL when 0 then 0 else 1 end) else 1 end)  order by  a.[CKDateTime]   ",spzl_id.ToString());  

                      SQLiteDataAdapter mda = new SQLiteDataAdapter(sql, con);
                      mda.SelectCommand.Parameters.AddWithValue("@starttime", starttime);
                      // As in GetSPRKTB, only the end date is extended to 23:59:59.
                      mda.SelectCommand.Parameters.AddWithValue("@endtime", endtime + " 23:59:59");
                             mda.Fill(sprktemp_table);
                                     return sprktemp_table;
            }
            catch (Exception )
            {
                if (ent != null)
                {
                    ent.Set();
                }
                return null;
            }
			
			
        }
        /// <summary>
        /// Overwrites the stored figures of row rkid, rounding each one with +0.001 to two places;
        /// SPSL is stored unrounded. The values are written as given, so the caller applies
        /// SetCRKValue first to get the signs right. ckyy does not affect the update. Returns true
        /// only when a row changed.
        /// </summary>
        public bool SetRowCRKMX(int ckyy, int rkid, double sl, double jhj, double xsje, double spje, double xscb)
        {
            try
            {
                SQLiteCommand command = new SQLiteCommand();
                string sql = "update spck_table set SPSL=@SPSL,cbjhj=@cbjhj,SPJE=@SPJE,xsje=@xsje,xscb=@xscb where id=@id ";
                command.Connection = con;
                command.CommandText = sql;

                command.Parameters.Add("@SPSL", DbType.Double, 8, "SPSL").Value = sl;
                command.Parameters.Add("@cbjhj", DbType.Double, 8, "cbjhj").Value = Math.Round(jhj + 0.001, 2);
                command.Parameters.Add("@SPJE", DbType.Double, 8, "SPJE").Value = Math.Round(spje + 0.001, 2);

                command.Parameters.Add("@xsje", DbType.Double, 8, "xsje").Value =Math.Round(xsje + 0.001, 2);
                command.Parameters.Add("@xscb", DbType.Double, 8, "xscb").Value =Math.Round(xscb + 0.001, 2);
                command.Parameters.Add("@id", DbType.Int32, 4, "id").Value = rkid;//id
                if (command.ExecuteNonQuery() > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ) { return false; }
        }
        //根据入库方式设置入库价及数量
        public void SetCRKValue(int ckyy,  double pjjj, ref double spje, ref double spsl, ref double xsje, ref double xscb)
        {
        
            // Turns unsigned inputs into the signed values stored for each CKYY. Outgoing cases
            // negate spsl and compute xscb from pjjj before negating, so xscb stays positive.
            // Cases 4 and 12, and any code not listed, leave every value unchanged.
            switch (ckyy)
            {
                // Incoming purchase: the sale amount and sale cost are cleared, and quantity and
                // amount stay positive.
                case 1://采购入库
                xsje = 0;
                xscb = 0;
                    break;
                // Example: pjjj 4 and spsl 3 give xscb 12, spje -12 and spsl -3. xsje is left as
                // the caller passed it, since it holds the sale amount.
                case 2://销售出库
                xscb = pjjj * spsl;
                spje = -xscb;
                spsl = -spsl;
                    break;
                // spje here is the caller's amount negated, not one recomputed from pjjj, while
                // xscb is still pjjj × spsl.
                case 3://报损出库
                    xsje = 0;
                xscb = pjjj * spsl;
                spsl = -spsl;
                spje = -spje;
                    break;
               
                case 5://盘亏出库
                    xsje = 0;
                xscb = pjjj * spsl;
                spsl = -spsl;
                spje = -spje;
                    break;
                // The arithmetic matches case 2, so the quantity comes out negative even though
                // this code is counted with the incoming codes in GetSPRKTB.
                case 6://客户退货入库
                xscb =  pjjj * spsl;
                spje = -xscb;
                spsl = -spsl;
                    break;
                // Cases 7 and 8 negate the caller's quantity and amount and clear both sale
                // figures.
                case 7://采购退货出库
                    xsje = 0;
                    xscb = 0;
                    spje = -spje;
                    spsl = -spsl;
                    break;
                case 8://【拆零组合出库】
                    xsje = 0;
                    xscb = 0;
                    spje = -spje;
                    spsl = -spsl;
                    break;
                // Cases 9, 10 and 13 keep the values positive and clear both sale figures.
                case 9://【拆零组合入库】
                    xsje = 0;
                    xscb = 0;
                    break;
                
                case 10://盘盈
                    xsje = 0;
                    xscb = 0;
                    break;


                // Quantity and amount keep their sign, while xscb becomes negative: pjjj 4 and
                // spsl 2 give xscb -8.
                case 11://前台换货入库
                    xscb = -pjjj * spsl;
                    spje = (spje);
                    spsl = (spsl);
                    break;
                
                case 13://其它原因入库
                    xsje = 0;
                    xscb = 0;
                    break;
                // Like case 2, but xsje is cleared: pjjj 4 and spsl 3 give xscb 12, spje -12 and
                // spsl -3.
                case 14://【其它原因出库】
                    xsje = 0;
                    xscb = pjjj * spsl;
                    spsl = -spsl;
                    spje = -xscb;
                    break;

                // Codes 4 and 12 pass through unchanged.
                case 4:
                case 12:
                    break;

            }

        }
        /// <summary>
        /// Reads the stored CKYY, cbjhj, SPSL, xsje, SPJE and xscb of row id into the ref
        /// arguments, with NULL giving 0. The values come back signed as stored, not in the
        /// unsigned form SetCRKValue takes. id 0 returns false without a query. No matching row or
        /// an error also returns false, and then the arguments are left as they were.
        /// </summary>
        public bool GetSPCKRecotd(int id, ref int ckyy,ref double sl, ref double jhj, ref double xsje, ref double spje, ref double xscb)
        {
            if (id == 0)
            {
                return false;
            }
            string sql = null;
           
           sql = string.Format("select * from spck_table where id={0} ", id.ToString()); 
        
            SQLiteCommand cmd = new SQLiteCommand();
            try
            {
            cmd.Connection = con;
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sql;
            SQLiteDataReader myReader = cmd.ExecuteReader();
            if (!myReader.HasRows)
            {
                myReader.Close();
                return false;
            }
            if (myReader.Read())
            {
                if (Convert.IsDBNull(myReader["CKYY"]))
                {
                    ckyy = 0;
                }
                else
                {
                    ckyy = Convert.ToInt32(myReader["CKYY"]);
                }
                if (Convert.IsDBNull(myReader["cbjhj"]))
                {
                    jhj = 0;
                }
                else
                {
                    jhj = Convert.ToDouble(myReader["cbjhj"]);
                }

                if (Convert.IsDBNull(myReader["SPSL"]))
                {
                    sl = 0;
                }
                else
                {
                    sl = Convert.ToDouble(myReader["SPSL"]);
                }

                if (Convert.IsDBNull(myReader["xsje"]))
                {
                    xsje = 0;
                }
                else
                {
                    xsje = Convert.ToDouble(myReader["xsje"]);
                }
                if (Convert.IsDBNull(myReader["SPJE"]))
                {
                    spje = 0;
                }
                else
                {
                    spje = Convert.ToDouble(myReader["SPJE"]);
                }
                if (Convert.IsDBNull(myReader["xscb"]))
                {
                    xscb = 0;
                }
                else
                {
                    xscb = Convert.ToDouble(myReader["xscb"]);
                }

              
            }
            myReader.Close();
            return true;
            }
            catch (Exception ) { return false; }
        }

    }
}
