/*
 * Tests member handling in HYTable, GMHYClass and QTKFTBClass, each test on a fresh database that
 * all its objects share through con. NewMember inserts with InsertHY and reads the id back with
 * GetNewHYid, so nothing may be inserted in between. HYTable lists members and levels and reads
 * and writes single fields. GMHYClass.iniHY loads one member into public fields such as hyzk, jf
 * and cz, and returns 0 when it refuses. QTKFTBClass records signed amounts whose sum is the
 * balance that both it and HYTable report.
 */
using System;
using System.Data;
using TordaVik;
using Xunit;
using static tests.TestDb;

namespace tests
{
    // Members and their levels, points, stored value and SMS list (HYTable; GMHYClass and QTKFTBClass in QTKFTBClass.cs).
    public class MasterMemberTests
    {
        /// <summary>
        /// Address, staff number 3, birth date, note and 100 total points are the same for every
        /// member; only card, name, phone and the last three parameters vary.
        /// </summary>
        static int NewMember(HYTable hy, string kh, string name, string phone, int kdl = 0, double zk = 1, bool zt = true)
        {
            Assert.Equal(1, hy.InsertHY(kh, name, "东路2号", 3, phone, "1990-01-01", "常客", zk, kdl, zt, 100));
            return hy.GetNewHYid();
        }

        [Fact]
        public void HYTable_adds_finds_edits_and_deletes_members()
        {
            var hy = new HYTable { con = Fresh() };
            int id = NewMember(hy, "A001", "王小明", "13800000001");
            NewMember(hy, "A002", "李四", "13800000002");

            string kh = null, phone = null, addr = null, sr = null, name = null;
            int yg = 0, kdl = 0, ydhjf = 0, zjf = 0;
            double zk = 0;
            bool zt = false;
            // GetHYStruct fills every ref argument and returns the id; yg reads 3 and zjf 100, as
            // NewMember set them.
            Assert.Equal(id, hy.GetHYStruct(id, ref kh, ref yg, ref phone, ref addr, ref sr, ref name, ref zk, ref kdl, ref ydhjf, ref zjf, ref zt));
            Assert.Equal("A001|3|13800000001|东路2号|1990-01-01|王小明|100|True", kh + "|" + yg + "|" + phone + "|" + addr + "|" + sr + "|" + name + "|" + zjf + "|" + zt);
            // Only the date part is compared, so the start time is the day of the insert.
            Assert.Equal(DateTime.Today, Convert.ToDateTime(hy.GetHYStartTime(id)).Date);
            // GetHYid matches part of the name as well as the full phone.
            Assert.Equal(id, hy.GetHYid("小明"));
            Assert.Equal(id, hy.GetHYid("13800000001"));
            Assert.Equal(2, hy.GetCurrentTB(null).Rows.Count);
            // GetSelHYid reads from the table of the last GetCurrentTB call, here cut to one row
            // by card A001.
            Assert.Equal(id, hy.GetSelHYid(hy.GetCurrentTB("A001").Rows.Count - 1));

            // The ninth argument, 20, comes back through GetHYYDHJF and the tenth, 300, through
            // GetHYZJF, the reverse of the order they are read in the check below.
            Assert.Equal(1, hy.Updata(id, "B001", "139", "西路", "1991-02-02", "王大明", 0.9, 0, 20, 300, true, "改"));
            Assert.Equal("B001|139|西路|1991-02-02|王大明|改|0.9|300|20", hy.GetHYKH(id) + "|" + hy.GetHYPhone(id) + "|" + hy.GetHYDZ(id) + "|" + hy.GetHYSR(id)
                + "|" + hy.GetHYName(id) + "|" + hy.GetHYSM(id) + "|" + hy.GetHYZK(id) + "|" + hy.GetHYZJF(id) + "|" + hy.GetHYYDHJF(id));

            Assert.Equal(1, hy.DelHY(id));
            // For a deleted id the field getters return null.
            Assert.Null(hy.GetHYKH(id));
            Assert.Single(hy.GetCurrentTB(null).Rows);
        }

        [Fact]
        public void HYTable_GetHYTable_finds_a_member_by_card_or_phone_with_its_staff()
        {
            var hy = new HYTable { con = Fresh() };
            int id = NewMember(hy, "A001", "王小明", "13800000001");
            // 40 is set so that the lookup below has a value of its own to return in ydhjf.
            hy.SetYDHJF(id, 40);
            string kh = null, phone = null;
            int yg = 0, ydhjf = 0, zjf = 0;
            bool zt = false;
            // GetHYTable takes either the phone or the card and returns the id, or 0 when neither
            // matches (A009).
            Assert.Equal(id, hy.GetHYTable("13800000001", ref kh, ref yg, ref phone, ref ydhjf, ref zjf, ref zt));
            Assert.Equal("A001|3|13800000001|40|100|True", kh + "|" + yg + "|" + phone + "|" + ydhjf + "|" + zjf + "|" + zt);
            // The staff number from the lookup equals the one from Getygh.
            Assert.Equal(hy.Getygh(id), yg);
            Assert.Equal(id, hy.GetHYTable("A001", ref kh, ref yg, ref phone, ref ydhjf, ref zjf, ref zt));
            Assert.Equal(0, hy.GetHYTable("A009", ref kh, ref yg, ref phone, ref ydhjf, ref zjf, ref zt));
        }

        [Fact]
        public void HYTable_levels_carry_a_discount_that_reaches_their_members()
        {
            var hy = new HYTable { con = Fresh() };
            int gold = hy.InsertNewKDL("金卡", 0.8);
            int silver = hy.InsertNewKDL("银卡", 0.95);
            // GetHYDLTable returns the number of levels loaded.
            Assert.Equal(2, hy.GetHYDLTable());
            // GetHYidForSel gives the row of a level id in the loaded level table, and the level
            // getters then read that row.
            int row = hy.GetHYidForSel(silver);
            Assert.Equal("银卡|" + silver + "|0.95", hy.GetHYDLMc(row) + "|" + hy.GetHYDLid(row) + "|" + hy.GetHYDLzk(row));
            int id = NewMember(hy, "A001", "王小明", "138", gold, 0.8);
            NewMember(hy, "A002", "李四", "139", silver, 0.95);
            Assert.Equal("金卡", hy.GetHYKDL(id));

            // SetDL renames the level and changes its own value; HYZKUpdate then writes 0.7 to the
            // level's members, returning 1 for the single gold member.
            Assert.True(hy.SetDL(gold, "钻石卡", 0.7));
            Assert.Equal(1, hy.HYZKUpdate(gold, 0.7));
            Assert.Equal("钻石卡", hy.GetHYKDL(id));
            Assert.Equal(0.7, hy.GetHYZK(id));
            var gm = new GMHYClass { con = hy.con };
            // iniHY by card with id 0 returns the member id, takes hyzk and hykdl from the member
            // and keeps the third argument in lsdh.
            Assert.Equal(id, gm.iniHY("A001", 0, "0001"));
            Assert.Equal("0.7|" + gold + "|0001", gm.hyzk + "|" + gm.hykdl + "|" + gm.lsdh);

            Assert.Equal(1, hy.DelDL(silver));
            Assert.Equal(1, hy.GetHYDLTable());
            // DelDL(0) removes nothing and returns 0.
            Assert.Equal(0, hy.DelDL(0));
        }

        [Fact]
        public void HYTable_keeps_total_and_redeemed_points_and_visits_and_HYJFQL_zeroes_the_available_points()
        {
            var hy = new HYTable { con = Fresh() };
            int a = NewMember(hy, "A001", "王小明", "138");
            int b = NewMember(hy, "A002", "李四", "139");
            Assert.True(hy.SetZJF(a, 500));
            Assert.True(hy.SetYDHJF(a, 120));
            Assert.True(hy.SetXFCS(a, 4));
            Assert.Equal("500|120|4", hy.GetHYZJF(a) + "|" + hy.GetHYYDHJF(a) + "|" + hy.GetHYXFCS(a));
            var gm = new GMHYClass { con = hy.con };
            // With a null card, iniHY looks the member up by id; jf is 500 − 120 = 380.
            gm.iniHY(null, a, null);
            Assert.Equal(380, gm.jf);
            // GetCurrentTB gives the same difference in KYJF, as a long.
            Assert.Equal(380L, hy.GetCurrentTB("A001").Rows[0]["KYJF"]);

            // HYJFQL makes every member's redeemed value equal its total, so a goes from 500|120
            // to 500|500 and b from 100|0 to 100|100, leaving jf at 0.
            hy.HYJFQL();
            Assert.Equal("500|500|100|100", hy.GetHYZJF(a) + "|" + hy.GetHYYDHJF(a) + "|" + hy.GetHYZJF(b) + "|" + hy.GetHYYDHJF(b));
            gm.iniHY("A001", 0, null);
            Assert.Equal(0, gm.jf);
        }

        [Fact]
        public void QTKFTBClass_records_top_ups_and_payments_and_gives_the_balance()
        {
            var hy = new HYTable { con = Fresh() };
            int id = NewMember(hy, "A001", "王小明", "138");
            var kf = new QTKFTBClass { con = hy.con };
            Assert.True(kf.InsterCZJE(100, null, 1, 1, id, null));
            Assert.True(kf.InsterCZJE(50, null, 1, 1, id, null));
            // A negative amount under type code 2 brings the balance to 100 + 50 − 30 = 120.
            Assert.True(kf.InsterCZJE(-30, "0001", 2, 1, id, null));

            Assert.Equal(120, kf.GetCZJE(id));
            Assert.Equal(120, hy.GetHYCZ(id));
            // A member with no records has a balance of 0.
            Assert.Equal(0, kf.GetCZJE(id + 1));
            DataTable history = kf.GetCurrentTB(id);
            // Only two of the three records are listed, the 100 top-up first, with the staff name
            // resolved in YGH.
            Assert.Equal(2, history.Rows.Count);
            Assert.Equal("100|管理员", history.Rows[0]["czje"] + "|" + history.Rows[0]["YGH"]);
            // The CZ column comes back as a double.
            Assert.Equal(120.0, hy.GetCurrentTB("A001").Rows[0]["CZ"]);
            var gm = new GMHYClass { con = hy.con };
            // iniHY also accepts the phone in its card argument, and cz carries the balance of
            // 120.
            Assert.Equal(id, gm.iniHY("138", 0, null));
            Assert.Equal(120, gm.cz);
        }

        [Fact]
        public void GMHYClass_refuses_a_disabled_or_unknown_member()
        {
            var hy = new HYTable { con = Fresh() };
            int off = NewMember(hy, "A001", "王小明", "138", zt: false);
            var gm = new GMHYClass { con = hy.con };
            // The call is refused by card, by id and for an unknown card, and hykh and lsdh stay
            // null although the first call passed 0001.
            Assert.Equal(0, gm.iniHY("A001", 0, "0001"));
            Assert.Equal(0, gm.iniHY(null, off, null));
            Assert.Equal(0, gm.iniHY("A404", 0, null));
            Assert.Null(gm.hykh);
            Assert.Null(gm.lsdh);
        }

        [Fact]
        public void HYTable_adds_members_to_the_SMS_list_and_removes_them()
        {
            var hy = new HYTable { con = Fresh() };
            int a = NewMember(hy, "A001", "王小明", "138");
            int b = NewMember(hy, "A002", "李四", "139");
            // All members are loaded first; adding b + 1, which has no member, adds no row, as the
            // count of 2 shows.
            hy.GetCurrentTB(null);
            hy.InsterDXTB(a);
            hy.InsterDXTB(b);
            hy.InsterDXTB(b + 1);
            DataTable dx = hy.GetDXTB();
            Assert.Equal(2, dx.Rows.Count);
            Assert.Equal("王小明|A001|138", dx.Rows[0]["mc"] + "|" + dx.Rows[0]["kh"] + "|" + dx.Rows[0]["phone"]);

            // DelDX takes the id of the SMS-list row, not the member id.
            Assert.Equal(1, hy.DelDX(Convert.ToInt32(dx.Rows[0]["id"])));
            Assert.Single(hy.GetDXTB().Rows);
            hy.InsterDXTB(a);
            // DelDX(0) clears the whole list and returns the 2 rows it removed.
            Assert.Equal(2, hy.DelDX(0));
            Assert.Empty(hy.GetDXTB().Rows);
        }
    }
}
