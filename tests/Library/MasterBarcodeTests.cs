/*
 * These tests drive the library's barcode and product-lookup classes against a fresh TestDb
 * database, with products added by the Product helper. Results are checked through return codes,
 * ref outputs and values joined with "|", so that several fields are compared in one assertion.
 */
using System;
using System.Data;
using TordaVik;
using Xunit;
using static tests.TestDb;

namespace tests
{
    // Scale-barcode settings (TMSetClass), packaged-goods barcodes (BZSPTM_Class),
    // extra barcodes and pinyin initials per product (SPZLTbClass).
    public class MasterBarcodeTests
    {
        [Fact]
        public void TMSetClass_saves_the_scale_barcode_layout_and_the_member_card_prefix()
        {
            var tms = new TMSetClass { con = Fresh() };
            // The prefix "22" and the numbers 5, 3 and 2 are saved for type 1 and read back below
            // in the same order.
            Assert.Equal(1, tms.UpdataTMSet("22", 5, 3, 2, 1));
            string bsm = null;
            Assert.True(tms.GetBSM(1, ref bsm));
            Assert.Equal("22|5|3|2", bsm + "|" + tms.GetSPM(1) + "|" + tms.GetZSM(1) + "|" + tms.GetXSM(1));

            // Only the first three characters of "88123" are kept, which gives "881".
            tms.SetHYBS("88123");
            Assert.True(tms.GetBSM(3, ref bsm));
            Assert.Equal("881", bsm);
            // Setting a shorter value such as "88" leaves "881" in place.
            tms.SetHYBS("88");
            Assert.True(tms.GetBSM(3, ref bsm));
            Assert.Equal("881", bsm);
            // Type 9 has no saved settings, so GetBSM answers false.
            Assert.False(tms.GetBSM(9, ref bsm));
        }

        [Fact]
        public void TMSetClass_CZSpzl_finds_the_weighed_product_by_its_code()
        {
            var con = Fresh();
            int id = Product(con, "猪肉", "10023", 26.8);
            Product(con, "牛肉", "10024", 58);
            var tms = new TMSetClass { con = con };
            string bm = "10023", mc = null, dw = null;
            double sj = 0;
            // The product is found by its code. Its id is returned, and the name and price come
            // back through the ref arguments.
            Assert.Equal(id, tms.CZSpzl(ref bm, ref mc, ref sj, ref dw));
            Assert.Equal("10023|猪肉|26.8", bm + "|" + mc + "|" + sj);
            bm = "99999";
            mc = null;
            // A code that matches no product gives 0.
            Assert.Equal(0, tms.CZSpzl(ref bm, ref mc, ref sj, ref dw));
        }

        [Fact]
        public void BZSPTM_Class_keeps_the_packaged_goods_barcode_list()
        {
            var bz = new BZSPTM_Class { con = Fresh() };
            Assert.Equal(1, bz.InsterBZSPTM("散装米", "2000011", 4.5));
            Assert.Equal(1, bz.InsterBZSPTM("散装面", "2000012", 3));
            Assert.Equal(2, bz.GetCurrentTB().Rows.Count);
            string mc = null, tm = null;
            // GetMC, GetTM and GetJG take a row index into the loaded list, and index 2 lies past
            // its two rows.
            Assert.True(bz.GetMC(0, ref mc));
            Assert.True(bz.GetTM(0, ref tm));
            Assert.Equal("散装米|2000011|4.5", mc + "|" + tm + "|" + bz.GetJG(0));
            Assert.False(bz.GetMC(2, ref mc));

            // DelRow(0) removes the first row, so 散装面 moves up to row 0. DelBZSPTM then returns 1,
            // and the list is empty afterwards.
            bz.DelRow(0);
            Assert.Equal("散装面", bz.GetCurrentTB().Rows[0]["spmc"]);
            Assert.Equal(1, bz.DelBZSPTM());
            Assert.Empty(bz.GetCurrentTB().Rows);
        }

        [Fact]
        public void SPZLTbClass_keeps_extra_barcodes_that_lead_to_the_main_barcode()
        {
            var con = Fresh();
            int id = Product(con, "可乐", "690001", 3);
            var tb = new SPZLTbClass { con = con };
            Assert.Equal(1, tb.InsertNewTM("880001", id));
            Assert.Equal(1, tb.InsertNewTM("880002", id));
            // An extra barcode gives the product's main barcode, and a barcode that is not known
            // gives null.
            Assert.Equal("690001", tb.GetYPDMForTM("880002"));
            Assert.Null(tb.GetYPDMForTM("880009"));
            DataTable t = tb.GetYPDMTB(id);
            Assert.Equal(2, t.Rows.Count);

            // The first row of GetYPDMTB is 880001, the barcode added first, and deleting it by
            // its row id leaves only 880002.
            Assert.Equal(1, tb.DelTM(Convert.ToInt32(t.Rows[0]["id"])));
            Assert.Null(tb.GetYPDMForTM("880001"));
            Assert.Single(tb.GetYPDMTB(id).Rows);
            // The product number is the main barcode with "H" in front of it.
            Assert.Equal(id + "|H690001|可乐", tb.GetSPZLid("690001") + "|" + tb.GetSPhh(id) + "|" + tb.GetSPMC(id));
        }

        [Fact]
        public void SPZLTbClass_stores_pinyin_initials_and_finds_the_product_by_those_letters()
        {
            var con = Fresh();
            int id = Product(con, "可口可乐", "690001", 3);
            Product(con, "雪碧", "690002", 3);
            var tb = new SPZLTbClass { con = con };
            string jpm = tb.GetJPM(id);
            // KKKL is made of the pinyin initials of 可口可乐.
            Assert.Equal("KKKL", jpm);
            Assert.Equal(1, tb.InsterJPM(id, jpm));
            // Saving the same initials twice still returns 1, yet only one SPZLToGHS row exists
            // for the product afterwards.
            Assert.Equal(1, tb.InsterJPM(id, jpm));
            Assert.Equal(1L, Count(con, "SPZLToGHS where spzl_id=@p0", id));

            // Lower-case "kkl", which is part of KKKL, finds the product, and GetId and GetTM then
            // read row 0 of that result.
            Assert.Single(tb.GetSPZLTb("kkl").Rows);
            Assert.Equal(id + "|690001", tb.GetId(0) + "|" + tb.GetTM(0));
            // 雪碧 has no stored initials, so "xb" finds nothing and gives null, while its barcode
            // still finds it.
            Assert.Null(tb.GetSPZLTb("xb"));
            Assert.Single(tb.GetSPZLTb("690002").Rows);
            // Empty initials are not saved, and the call returns 0.
            Assert.Equal(0, tb.InsterJPM(id, ""));
        }

        [Fact]
        public void SPZLTbClass_GetQCKC_gives_the_stock_before_a_day()
        {
            var con = Fresh();
            int id = Product(con, "可乐", "690001", 3);
            Move(con, id, 1, 10, 20, when: "2024-04-30 18:00:00");
            Move(con, id, 2, -3, -6, 9, when: "2024-05-01 09:00:00");
            var tb = new SPZLTbClass { con = con };
            // The 10 taken in on 30 April count toward the stock before 1 May. The 3 sold on 1 May
            // do not count for that day itself, but are taken off by 2 May, leaving 7.
            Assert.Equal(10, tb.GetQCKC(id, "2024-05-01"));
            Assert.Equal(7, tb.GetQCKC(id, "2024-05-02"));
        }
    }
}
