using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    // A fresh PosDB.db beside the test exe, made from the shipped schema, for each test.
    public static class TestDb
    {
        public static string DbPath { get { return Path.Combine(Application.StartupPath, "PosDB.db"); } }

        public static SQLiteConnection Fresh()
        {
            SQLiteConnection.ClearAllPools();
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            File.Delete(DbPath);
            SQLiteConnection con = new SQLiteConnection("Data Source=" + DbPath + ";Pooling=TRUE");
            con.Open();
            using (SQLiteCommand cmd = new SQLiteCommand(File.ReadAllText(Path.Combine(Application.StartupPath, "PosDB.sql")), con))
                cmd.ExecuteNonQuery();
            return con;
        }

        public static void Exec(SQLiteConnection con, string sql, params object[] values)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                cmd.ExecuteNonQuery();
            }
        }

        public static object Scalar(SQLiteConnection con, string sql, params object[] values)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }
    }
}
