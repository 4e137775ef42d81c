/*
 * Keeps an in-memory table shaped like SPZL_Table plus an extra cskc column, reads its cells by
 * row index and appends blank rows. CreateTempDB must run first with con set, because it loads the
 * column layout (and any rows whose id is 0) that the getters and InsterNewSP rely on. Errors are
 * swallowed, and the getters return null or 0 instead.
 */
using System;
using System.Linq;
using System.Data.SQLite;
using System.Data;

namespace TordaVik
{
    public class TempSPZLClass
    {
        /// <summary>
        /// All methods share this table. Clear keeps the columns, so calling CreateTempDB again
        /// drops the rows but keeps the schema.
        /// </summary>
        private DataTable spzl_table = new DataTable();
        public SQLiteConnection con;
        public DataTable CreateTempDB()
        {
            try
            {
                spzl_table.Clear();
                // The constant 0 aliased as cskc adds a numeric column that SPZL_Table itself does
                // not have.
                string  selectstr = string.Format("select sptm,spgg,spsize,0 as [cskc],id" +
                                                  " from SPZL_Table where id=0 ");
                using (SQLiteDataAdapter adc = new SQLiteDataAdapter(selectstr, con))
                using (adc.SelectCommand)
                {
                    adc.Fill(spzl_table); 
                }
                return spzl_table;
            }
            catch (Exception ex)
            {
                // Any failure returns null rather than throwing.
                return null;
            }
        }
        public int GetRowCount()
        {
            return spzl_table.Rows.Count;
        }
        public string GetTM(int r)
        {
            try
            {
                string rs = null;
                // A negative r passes this check, but Rows[r] then throws and the catch returns
                // null.
                if (r >= spzl_table.Rows.Count)
                    return null;
                // A DBNull cell gives null, not an empty string.
                if (spzl_table.Rows[r]["sptm"] != Convert.DBNull)
                    rs = spzl_table.Rows[r]["sptm"].ToString();
                return rs;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        public string GetSize(int r)
        {
            try
            {
                string rs = null;
                if (r >= spzl_table.Rows.Count)
                    return null;
                if (spzl_table.Rows[r]["spsize"] != Convert.DBNull)
                    rs = spzl_table.Rows[r]["spsize"].ToString();
                return rs;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        public string GetSPGG(int r)
        {
            try
            {
                string rs = null;
                if (r >= spzl_table.Rows.Count)
                    return null;
                if (spzl_table.Rows[r]["spgg"] != Convert.DBNull)
                    rs = spzl_table.Rows[r]["spgg"].ToString();
                return rs;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        public double GetCSKC(int r)
        {
            double rs = 0;
            try
            {
                if (r >= spzl_table.Rows.Count)
                    return 0;
                // A missing row, a DBNull cell or a value that cannot be converted all give 0, so
                // callers cannot tell them apart from a stored zero.
                if (spzl_table.Rows[r]["cskc"] != Convert.DBNull)
                    rs = Convert.ToDouble(spzl_table.Rows[r]["cskc"]);
                return rs;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }
        public void InsterNewSP()
        {
            try
            {
                DataRow dr;
                dr = spzl_table.NewRow();
                // Only id and cskc are set. The other cells stay DBNull, so the string getters
                // return null for this row. If CreateTempDB never ran, these columns are missing,
                // the exception is swallowed and no row is added.
                dr["id"] = 0;
                dr["cskc"] = 0;
                spzl_table.Rows.Add(dr);
            }
            catch (Exception ex)
            {
            }
        }
    }
}
