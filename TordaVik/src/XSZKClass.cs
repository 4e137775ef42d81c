/*
 * Mirrors the settings held in CXSet_Table in public fields: IniXSZK copies a row into them,
 * callers read or change them, and SetXSZK writes them back to the row with id 1. con must be set
 * before either call; loading errors are swallowed, while saving errors reach the caller.
 */
using System;

namespace TordaVik
{
    public class XSZKClass
    {
        public bool qc;
        public double qczk;
        public bool qczktj;
        public bool cz;
        public double czhyzk;
        public bool czhyzltj;
        public bool jm;
        public double jmxf;
        public double jmj;
        public bool jmtj;
        public double xfjf;
        public System.Data.SQLite.SQLiteConnection con;

        /// <summary>
        /// Reads every row and keeps the values of the last one, while SetXSZK writes only id 1, so
        /// both refer to the same row only when id 1 is the last row read. With no rows the fields
        /// keep their previous values.
        /// </summary>
        public void IniXSZK()
        {
            try
            {
                string txtsql = string.Format("select * from CXSet_Table");

                using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(txtsql, con))
                {

                    using (System.Data.SQLite.SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows == false)
                        {
                            reader.Close();
                            return;
                        }
                        while (reader.Read())
                        {
                            // Conversions run in order, so a NULL or unconvertible column throws
                            // into the empty catch with the earlier fields of that row already
                            // overwritten.
                            qc = Convert.ToBoolean(reader["qc"]);
                            qczk = Convert.ToDouble(reader["qczk"]);
                            qczktj = Convert.ToBoolean(reader["qczktj"]);

                            cz = Convert.ToBoolean(reader["cz"]);
                            czhyzk = Convert.ToDouble(reader["czhyzk"]);
                            // Field and column names differ here: czhyzltj comes from czhytj, jmxf
                            // from jmfxe and jmj from jmjje, and SetXSZK uses the same pairing.
                            czhyzltj = Convert.ToBoolean(reader["czhytj"]);

                            jm = Convert.ToBoolean(reader["jm"]);
                            jmxf = Convert.ToDouble(reader["jmfxe"]);
                            jmj = Convert.ToDouble(reader["jmjje"]);
                            jmtj = Convert.ToBoolean(reader["jmtj"]);

                            xfjf = Convert.ToDouble(reader["xfjf"]);

                            
                        }
                        reader.Close();
                    }
                }
                

            }
            catch (Exception)
            {

                
            }
        }

        /// <summary>
        /// Writes the fields back to the settings row with id 1 only; when that row is missing
        /// nothing changes and no error is raised. An update that fails (a locked database or a
        /// closed connection) throws to the caller.
        /// </summary>
        public void SetXSZK()
        {

            try
            {
                using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand())
                {
                string txtsql = "update CXSet_Table set qc=@qc,qczk=@qczk,qczktj=@qczktj,cz=@cz,czhyzk=@czhyzk ,czhytj=@czhytj," +
                    "jm=@jm,jmfxe=@jmfxe,jmjje=@jmjje,jmtj=@jmtj,xfjf=@xfjf where id=@id ";

                cmd.Connection = con;
                cmd.CommandText = txtsql;
                cmd.Parameters.Add("@qc", System.Data.DbType.Boolean, 1, "qc").Value = qc;
                cmd.Parameters.Add("@qczk", System.Data.DbType.Double, 8, "qczk").Value = qczk;
                cmd.Parameters.Add("@qczktj", System.Data.DbType.Boolean, 1, "qczktj").Value = qczktj;

                cmd.Parameters.Add("@cz", System.Data.DbType.Boolean, 1, "cz").Value = cz;
                cmd.Parameters.Add("@czhyzk", System.Data.DbType.Double, 8, "czhyzk").Value = czhyzk;
                cmd.Parameters.Add("@czhytj", System.Data.DbType.Boolean, 1, "czhytj").Value = czhyzltj;

                cmd.Parameters.Add("@jm", System.Data.DbType.Boolean, 1, "jm").Value = jm;
                cmd.Parameters.Add("@jmfxe", System.Data.DbType.Double, 8, "jmfxe").Value = jmxf;
                cmd.Parameters.Add("@jmjje", System.Data.DbType.Double, 8, "jmjje").Value = jmj;
                cmd.Parameters.Add("@jmtj", System.Data.DbType.Boolean, 1, "jmtj").Value = jmtj;

                cmd.Parameters.Add("@xfjf", System.Data.DbType.Double, 8, "xfjf").Value = xfjf;
                // The row to update is fixed at id 1 rather than taken from a field.
                cmd.Parameters.Add("@id", System.Data.DbType.Int32, 4, "id").Value = 1;

                int ExRes = cmd.ExecuteNonQuery();

                if (ExRes > 0)
                {
                    return;
                }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
