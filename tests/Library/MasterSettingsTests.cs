/*
 * Checks two settings stores, one against a fresh test database and one against the Set.xml file
 * beside the program. The promotion test loads the defaults, saves new values and reloads them
 * through a second instance, so the values must survive the database round trip and not just sit
 * in the first object. The Set.xml test copies the file's bytes before it runs and writes them
 * back in finally, so its edits and added keys stay out of later tests.
 */
using System.IO;
using System.Windows.Forms;
using TordaVik;
using Xunit;
using static tests.TestDb;

namespace tests
{
    // Promotion settings (XSZKClass) and the Set.xml keys (SetTable).
    public class MasterSettingsTests
    {
        [Fact]
        public void XSZKClass_loads_and_saves_the_promotion_settings()
        {
            var con = Fresh();
            var zk = new XSZKClass { con = con };
            zk.IniXSZK();
            // A fresh database yields these defaults, joined with | so one assert checks six
            // fields at once.
            Assert.Equal("False|1|False|1|0|1", zk.qc + "|" + zk.qczk + "|" + zk.jm + "|" + zk.czhyzk + "|" + zk.jmxf + "|" + zk.xfjf);

            zk.qc = true; zk.qczk = 0.9; zk.qczktj = true;
            zk.cz = true; zk.czhyzk = 0.85; zk.czhyzltj = true;
            zk.jm = true; zk.jmxf = 100; zk.jmj = 10; zk.jmtj = true; zk.xfjf = 2;
            zk.SetXSZK();

            // A second instance on the same connection shows the values were written to the
            // database, not just kept in zk.
            var back = new XSZKClass { con = con };
            back.IniXSZK();
            Assert.Equal("True|0.9|True|True|0.85|True|True|100|10|True|2", back.qc + "|" + back.qczk + "|" + back.qczktj + "|" + back.cz + "|" + back.czhyzk + "|"
                + back.czhyzltj + "|" + back.jm + "|" + back.jmxf + "|" + back.jmj + "|" + back.jmtj + "|" + back.xfjf);

            // a save that cannot be written is reported, not passed off as saved
            con.Close();
            // Once the connection is closed, the save must throw rather than return quietly.
            Assert.ThrowsAny<System.Exception>(() => zk.SetXSZK());
        }

        [Fact]
        public void SetTable_reads_writes_and_adds_keys_of_Set_xml()
        {
            string path = Path.Combine(Application.StartupPath, "Set.xml");
            byte[] kept = File.ReadAllBytes(path);
            try
            {
                var set = new SetTable();
                int n = -1;
                string s = null;
                Assert.True(set.GetHardValue("PosMax", ref n));
                Assert.True(set.GetHardString("PosBT", ref s));
                Assert.Equal("1|零售收银", n + "|" + s);
                // A known key with no text still reports true and leaves the string null.
                Assert.True(set.GetHardString("FJWZ", ref s));
                Assert.Null(s);
                // An unknown key reports false, and so does a write to one further down.
                Assert.False(set.GetHardValue("NoSuchKey", ref n));

                Assert.True(set.SetHardValuestring("PosMax", 0));
                Assert.True(set.SetHardstring("PosBT", "便利店"));
                Assert.True(set.AddKeyValue("NewNum", 42));
                Assert.True(set.AddKeyStr("NewText", "你好"));
                Assert.False(set.SetHardstring("NoSuchKey", "x"));

                // A new SetTable reads the file again, so these asserts only pass if the writes
                // above reached disk.
                var again = new SetTable();
                Assert.True(again.GetHardValue("PosMax", ref n));
                Assert.True(again.GetHardString("PosBT", ref s));
                Assert.Equal("0|便利店", n + "|" + s);
                Assert.True(again.GetHardValue("NewNum", ref n));
                Assert.True(again.GetHardString("NewText", ref s));
                Assert.Equal("42|你好", n + "|" + s);
            }
            finally
            {
                File.WriteAllBytes(path, kept);
            }
        }
    }
}
