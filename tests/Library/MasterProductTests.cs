/*
 * Tests product and price handling, each test on a fresh database with TestDb helpers: Product
 * inserts a product, Move writes a stock movement, and Exec, Scalar and Count run SQL for set-up
 * and checks. SPZLAndJGClass both loads lists (products, special prices, gifts, movements) and
 * saves edits made to them, so several tests load a list before editing or reading rows by index.
 * Cell reads one column for a product id from SPZLAndSPJG, which carries product columns and price
 * columns such as SPLSJ and spjg_id, so checks can see which price row is current. TempSPZLClass
 * and SPRKClass are tested on their own.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using TordaVik;
using Xunit;
using static tests.TestDb;

namespace tests
{
    // Products and prices: SPZLAndJGClass (all parts), TempSPZLClass and the product and price calls of SPRKClass.
    public class MasterProductTests
    {
        /// <summary>
        /// Passed as the date argument to the list calls; the movement totals checked below include
        /// every move made in these tests.
        /// </summary>
        const string Start = "2000-01-01 00:00:00";

        static object Cell(SQLiteConnection con, string column, int spzl_id)
        {
            // TestDb binds spzl_id to @p0.
            return Scalar(con, "select " + column + " from SPZLAndSPJG where id=@p0", spzl_id);
        }

        static string Ids(DataTable t)
        {
            // Each id is followed by a comma, and a null table becomes an empty string, so
            // expected lists are written as "id,id,".
            return t == null ? "" : string.Concat(Rows(t).Select(r => r["id"] + ","));
        }

        [Fact]
        public void SPZLAndJGClass_adds_a_product_with_its_price()
        {
            var con = Fresh();
            var sp = new SPZLAndJGClass { con = con };
            // The list is loaded before the add and is null on an empty database; afterwards
            // GetRowSPid(0) yields the new product.
            Assert.Null(sp.GetAllSPZLForDLid(0, 0, Start, 0, false));
            var s = new SPRKStruct();
            Assert.True(sp.AddNewRowDate(ref s));
            s.spmc = "可乐"; s.sptm = "690001"; s.spdw = "罐"; s.spdi_id = 1; s.spdl = "饮料";
            s.splsj = 3; s.hyj1 = 2.8;
            Assert.True(sp.SetNewTempTableRowData(s));

            int id = sp.GetRowSPid(0);
            Assert.Equal(id, sp.GetNewSPZLid());
            Assert.Equal(sp.GetNewSPJGid(), sp.GetJGid(id));
            // hyj1 of 2.8 lands in SPHYJ, while SPZDLSJ and SPDQZKJ were never set and read the
            // retail price of 3.
            Assert.Equal("可乐|690001|罐|1|3|2.8|3|3", Cell(con, "spmc", id) + "|" + Cell(con, "sptm", id) + "|" + Cell(con, "spdw", id) + "|" + Cell(con, "spdl_id", id)
                + "|" + Cell(con, "SPLSJ", id) + "|" + Cell(con, "SPHYJ", id) + "|" + Cell(con, "SPZDLSJ", id) + "|" + Cell(con, "SPDQZKJ", id));
            // The add writes exactly one price row.
            Assert.Equal(1L, Count(con, "SPJG_Table where spzl_id=@p0", id));
        }

        [Fact]
        public void SPZLAndJGClass_edit_adds_a_price_row_unless_the_price_is_special()
        {
            var con = Fresh();
            int id = Product(con, "可乐", "690001", 3);
            var sp = new SPZLAndJGClass { con = con };
            sp.GetAllSPZLForDLid(0, 0, Start, 0, false);
            var s = new SPRKStruct();
            Assert.True(sp.GetTempTableRowData(id, ref s));
            Assert.Equal("可乐|3", s.spmc + "|" + s.splsj);
            int first = s.spjg_id;

            s.spmc = "可口可乐"; s.splsj = 3.5; s.hyj1 = 3.2;
            // With true as the second argument the edit writes a new price row: the product now
            // has 2, and its spjg_id moves off the first.
            Assert.True(sp.SetTempTableRowData(s, true, true));
            Assert.Equal(2L, Count(con, "SPJG_Table where spzl_id=@p0", id));
            Assert.NotEqual(first, Convert.ToInt32(Cell(con, "spjg_id", id)));
            Assert.Equal("可口可乐|3.5|3.2", Cell(con, "spmc", id) + "|" + Cell(con, "SPLSJ", id) + "|" + Cell(con, "SPHYJ", id));

            Assert.True(sp.GetTempTableRowData(id, ref s));
            Assert.Equal(3.5, s.splsj);
            // With tj true and false as the second argument the price changes in place: still 2
            // rows, SPLSJ now 2.5.
            s.tj = true; s.splsj = 2.5;
            Assert.True(sp.SetTempTableRowData(s, false, true));
            Assert.Equal(2L, Count(con, "SPJG_Table where spzl_id=@p0", id));
            Assert.Equal("2.5|True", Cell(con, "SPLSJ", id) + "|" + Cell(con, "tj", id));
        }

        [Fact]
        public void SPZLAndJGClass_lists_and_deletes_the_price_history()
        {
            var con = Fresh();
            int id = Product(con, "可乐", "690001", 3);
            var sp = new SPZLAndJGClass { con = con };
            var s = new SPRKStruct { spzl_id = id, splsj = 3.5 };
            // SetSPJG_Table adds a second price row on its own, returning 1.
            Assert.Equal(1, sp.SetSPJG_Table(s));
            // Today as both bounds covers rows written now; the newer price is row 1.
            DataTable t = sp.GetDJLS(id, Today, Today);
            Assert.Equal(2, t.Rows.Count);
            Assert.Equal(3.5, t.Rows[1]["SPLSJ"]);
            int first = Convert.ToInt32(t.Rows[0]["id"]);
            // A range with no price rows gives null.
            Assert.Null(sp.GetDJLS(id, "2001-01-01", "2001-01-02"));
            // DelDJ takes the id of a price row.
            Assert.Equal(1, sp.DelDJ(first));
            Assert.Single(sp.GetDJLS(id, Today, Today).Rows);
        }

        [Fact]
        public void SPZLAndJGClass_finds_products_by_code_name_or_initials()
        {
            var con = Fresh();
            int a = Product(con, "可口可乐", "690001", 3);
            int b = Product(con, "百事可乐", "690002", 3);
            // BSKL is stored for b through InsterJPM so the search can match it.
            new SPZLTbClass { con = con }.InsterJPM(b, "BSKL");
            var sp = new SPZLAndJGClass { con = con };
            Assert.Equal(a + ",", Ids(sp.GetSPZL_Table("690001")));
            // A code with a leading K still finds a.
            Assert.Equal(a + ",", Ids(sp.GetSPZL_Table("K690001")));
            Assert.Equal(a + "," + b + ",", Ids(sp.GetSPZL_Table("可乐")));
            // Lower-case bskl matches the stored BSKL.
            Assert.Equal(b + ",", Ids(sp.GetSPZL_Table("bskl")));
            // GetSelSPid reads the last search result, whose row 0 is b.
            Assert.Equal(b, sp.GetSelSPid(0));
            Assert.Null(sp.GetSPZL_Table("雪碧"));

            Assert.Equal(a + "," + b + ",", Ids(sp.GetAllSPZL("可乐", Start, false)));
            // GetRowIndex finds a product's row in the list GetAllSPZL loaded, or -1 when it is
            // absent.
            Assert.Equal(1, sp.GetRowIndex(b));
            Assert.Equal(-1, sp.GetRowIndex(0));
            Assert.Equal(b + ",", Ids(sp.GetAllSPZL("BSKL", Start, false)));
            Assert.Equal(2, sp.GetAllSPZL(null, Start, false).Rows.Count);
            // jy=true leaves out the products marked jy
            Exec(con, "update SPZL_Table set jy=1 where id=@p0", a);
            Assert.Equal(b + ",", Ids(sp.GetAllSPZL("可乐", Start, true)));
        }

        [Fact]
        public void SPZLAndJGClass_lists_products_by_category_and_series_with_their_stock_filters_and_totals()
        {
            var con = Fresh();
            int a = Product(con, "可乐", "1", 3, dl: 1, xl: 1);
            int b = Product(con, "雪碧", "2", 3, dl: 1, xl: 2);
            int c = Product(con, "薯片", "3", 5, dl: 2, xl: 3);
            int d = Product(con, "金条", "4", 500, dl: 2, xl: 3);
            Exec(con, "update SPZL_Table set jy=1 where id=@p0", d);
            // a gets 10 in for 20, then a sale of 2 costing 4 with 6 as the sixth argument; c gets
            // 3 in for 9; b has no movement; d is marked jy.
            Move(con, a, 1, 10, 20);
            Move(con, a, 2, -2, -4, 6);
            Move(con, c, 1, 3, 9);
            var sp = new SPZLAndJGClass { con = con };

            // Each call changes one argument from (1, 0, Start, 0, false), and the expected ids
            // pin down every filter; true as the last argument drops d, which is marked jy.
            Assert.Equal(a + "," + b + ",", Ids(sp.GetAllSPZLForDLid(1, 0, Start, 0, false)));
            Assert.Equal(b + ",", Ids(sp.GetAllSPZLForDLid(1, 0, Start, 2, false)));
            Assert.Equal(a + ",", Ids(sp.GetAllSPZLForDLid(1, 3, Start, 0, false)));
            Assert.Equal(b + ",", Ids(sp.GetAllSPZLForDLid(1, 4, Start, 0, false)));
            Assert.Equal(a + ",", Ids(sp.GetAllSPZLForDLid(0, 1, Start, 0, false)));
            Assert.Equal(b + "," + c + ",", Ids(sp.GetAllSPZLForDLid(0, 2, Start, 0, true)));
            Assert.Equal(c + ",", Ids(sp.GetAllSPZLForDLid(2, 0, Start, 0, true)));

            DataTable all = sp.GetAllSPZLForDLid(0, 0, Start, 0, false);
            Assert.Equal(4, all.Rows.Count);
            // Row 0 is a: stock 10 − 2 = 8, 2 sold for 6, profit 6 − 4 = 2.
            Assert.Equal("8|2|6|2", all.Rows[0]["kc"] + "|" + all.Rows[0]["xssl"] + "|" + all.Rows[0]["xse"] + "|" + all.Rows[0]["lr"]);
            double kcje = 0, yjml = 0, xse = 0, xslr = 0;
            // HZ returns the row count; kcje is a's 20 − 4 = 16 plus c's 9 = 25, yjml is (8 × 3 −
            // 16) + (3 × 5 − 9) = 14, and sales and profit equal a's 6 and 2.
            Assert.Equal(4, sp.HZ(ref kcje, ref yjml, ref xse, ref xslr));
            Assert.Equal("25|14|6|2", kcje + "|" + yjml + "|" + xse + "|" + xslr);
        }

        [Fact]
        public void SPZLAndJGClass_deletes_a_product()
        {
            var con = Fresh();
            int a = Product(con, "可乐", "1", 3);
            int b = Product(con, "雪碧", "2", 3);
            var sp = new SPZLAndJGClass { con = con };
            sp.GetAllSPZL(null, Start, false);
            // DelSPZL also drops b from the loaded list, so row 1 now gives 0.
            Assert.Equal(1, sp.DelSPZL(b));
            Assert.Equal(a, sp.GetRowSPid(0));
            Assert.Equal(0, sp.GetRowSPid(1));
            // a product no longer in the list leaves the list as it is
            Assert.Equal(0, sp.DelSPZL(b));
            Assert.Equal(a, sp.GetRowSPid(0));
            // DelSPZLForDH removes a, leaving SPZL_Table empty.
            Assert.Equal(1, sp.DelSPZLForDH(a));
            Assert.Equal(0L, Count(con, "SPZL_Table"));
        }

        [Fact]
        public void SPZLAndJGClass_GetPJJHJ_gives_the_cost_and_supplier_of_the_latest_purchase()
        {
            var con = Fresh();
            int a = Product(con, "可乐", "1", 3);
            // Two reason-1 rows on different days with costs 2 and 2.5 from suppliers 1 and 2,
            // then a later reason-2 row with cost 0.
            Exec(con, "insert into spck_table (spzl_id,CKYY,SPSL,SPJE,cbjhj,GHS_id,CKDateTime) values (@p0,1,10,20,2,1,'2024-05-01 08:00:00'),(@p0,1,10,25,2.5,2,'2024-05-03 08:00:00'),(@p0,2,-1,-2.25,0,0,'2024-05-04 08:00:00')", a);
            int ghs = 0;
            // The result comes from the latest reason-1 row, 2.5 and supplier 2; the later
            // reason-2 row does not count.
            Assert.Equal(2.5, new SPZLAndJGClass { con = con }.GetPJJHJ(a, ref ghs));
            Assert.Equal(2, ghs);
        }

        [Fact]
        public void SPZLAndJGClass_lists_and_edits_special_prices()
        {
            var con = Fresh();
            int a = Product(con, "可乐", "1", 3);
            int b = Product(con, "雪碧", "2", 4);
            var sp = new SPZLAndJGClass { con = con };
            // With no special prices yet the list is null.
            Assert.Null(sp.GetTJSP());
            // SetNewTJ with 1 puts a product on the list; with 0 it takes it off (see the end).
            sp.SetNewTJ(a, 1);
            sp.SetNewTJ(b, 1);
            DataTable tj = sp.GetTJSP();
            Assert.Equal(2, tj.Rows.Count);

            int jg = Convert.ToInt32(tj.Rows[0]["spjg_id"]);
            // SetTJ writes 2.5 to SPDQZKJ and sets tj, while SPLSJ stays 3.
            Assert.Equal(1, sp.SetTJ(jg, true, 2.5));
            Assert.Equal("2.5|True|3", Cell(con, "SPDQZKJ", a) + "|" + Cell(con, "tj", a) + "|" + Cell(con, "SPLSJ", a));

            tj = sp.GetTJSP();
            // zk is 2.5 / 3 = 0.833…, rounded to 0.83.
            Assert.Equal(0.83, tj.Rows[0]["zk"]);
            tj.Rows[0]["spzpsm"] = "买二送一";
            tj.Rows[1]["SPDQZKJ"] = 3.6;
            tj.Rows[1]["jf"] = true;
            // UpdataTJ saves the edits made to the table last returned by GetTJSP, in both rows.
            Assert.True(sp.UpdataTJ());
            Assert.Equal("买二送一|2.5|3.6|True", Cell(con, "SPZPSM", a) + "|" + Cell(con, "SPDQZKJ", a) + "|" + Cell(con, "SPDQZKJ", b) + "|" + Cell(con, "jf", b));

            sp.SetNewTJ(b, 0);
            Assert.Single(sp.GetTJSP().Rows);
        }

        [Fact]
        public void SPZLAndJGClass_SetTJ_keeps_the_prices_of_a_product_in_the_loaded_list()
        {
            var con = Fresh();
            int a = Product(con, "可乐", "1", 3);
            var sp = new SPZLAndJGClass { con = con };
            sp.GetAllSPZL(null, Start, false);
            sp.SetNewTJ(a, 1);
            int jg = Convert.ToInt32(sp.GetTJSP().Rows[0]["spjg_id"]);

            // With the product list loaded, SetTJ still changes only SPDQZKJ and tj; with false it
            // clears tj and still writes 2.8.
            Assert.Equal(1, sp.SetTJ(jg, true, 2.5));
            Assert.Equal("3|3|2.5", Cell(con, "SPLSJ", a) + "|" + Cell(con, "SPHYJ", a) + "|" + Cell(con, "SPDQZKJ", a));
            Assert.Equal(1, sp.SetTJ(jg, false, 2.8));
            Assert.Equal("3|3|2.8|False", Cell(con, "SPLSJ", a) + "|" + Cell(con, "SPHYJ", a) + "|" + Cell(con, "SPDQZKJ", a) + "|" + Cell(con, "tj", a));
        }

        [Fact]
        public void SPZLAndJGClass_keeps_the_gift_list()
        {
            var con = Fresh();
            int a = Product(con, "可乐", "1", 3);
            int b = Product(con, "雪碧", "2", 4);
            Move(con, b, 1, 6, 12);
            var sp = new SPZLAndJGClass { con = con };
            Assert.True(sp.InsZPTB(a));
            Assert.True(sp.InsZPTB(b));
            DataTable zp = sp.GetZPTB();
            // kc 6 comes from b's stock-in, and pjjj is 12 / 6 = 2.
            Assert.Equal("雪碧|6|2", zp.Rows[1]["spmc"] + "|" + zp.Rows[1]["kc"] + "|" + zp.Rows[1]["pjjj"]);

            zp.Rows[0]["SM"] = "满50送";
            zp.Rows[1]["SM"] = "满80送";
            zp.Rows[1]["jf"] = 20;
            Assert.True(sp.UpdataZPTB());
            zp = sp.GetZPTB();
            // jf of row 0 was never set and reads 0.
            Assert.Equal("满50送|0|满80送|20", zp.Rows[0]["SM"] + "|" + zp.Rows[0]["jf"] + "|" + zp.Rows[1]["SM"] + "|" + zp.Rows[1]["jf"]);

            Assert.Equal(1, sp.DelZPForid(Convert.ToInt32(zp.Rows[0]["id"])));
            Assert.Single(sp.GetZPTB().Rows);
        }

        [Fact]
        public void SPZLAndJGClass_lists_stock_movements_and_edits_their_notes()
        {
            var con = Fresh();
            int a = Product(con, "可乐", "690001", 3);
            int b = Product(con, "雪碧", "690002", 4);
            Move(con, a, 1, 10, 20, when: Today + " 08:00:00");
            Move(con, a, 2, -2, -4, 5.8, when: Today + " 09:00:00");
            // The first reason-3 row is kept so its note can be edited and the row deleted below.
            int loss = Move(con, a, 3, -1, -2, when: Today + " 10:00:00");
            Move(con, b, 3, -1, -2, when: Today + " 11:00:00");
            var sp = new SPZLAndJGClass { con = con };

            // With 0, GetKCYD lists only the 2 reason-3 rows, showing quantity and amount as
            // positive numbers.
            DataTable t = sp.GetKCYD(Today, Today, 0);
            Assert.Equal(2, t.Rows.Count);
            Assert.Equal("报废出库|1|2", t.Rows[0]["kcyy"] + "|" + t.Rows[0]["spsl"] + "|" + t.Rows[0]["spje"]);

            // the sale's profit keeps its fraction when a stock-in row comes first
            t = sp.GetKCYD2(Today, Today, 0);
            // Row 1 is the sale: profit 5.8 − 4 = 1.8, and jc is the 10 − 2 = 8 left in stock.
            Assert.Equal("销售出库|1.8|8", t.Rows[1]["kcyy"] + "|" + t.Rows[1]["lr"] + "|" + t.Rows[1]["jc"]);

            // GetKCYD3 with 1 and a name returns the sale as row 0, its SPSL still −2.
            t = sp.GetKCYD3(Today, Today, 1, "可乐");
            Assert.Equal("销售出库|-2|1.8", t.Rows[0]["kcyy"] + "|" + t.Rows[0]["SPSL"] + "|" + t.Rows[0]["lr"]);
            // A fresh object with 0 and the code lists all 3 movements of a.
            t = new SPZLAndJGClass { con = con }.GetKCYD3(Today, Today, 0, "690001");
            Assert.Equal("3|1.8", t.Rows.Count + "|" + t.Rows[1]["lr"]);

            // The reason-3 list is reloaded so that GetYDPR returns it and UpdataYDTB saves the
            // note to the loss row.
            sp.GetKCYD(Today, Today, 0);
            DataTable yd = sp.GetYDPR();
            yd.Rows[0]["sm"] = "破损";
            Assert.True(sp.UpdataYDTB());
            Assert.Equal("破损", Scalar(con, "select sm from spck_table where id=@p0", loss));
            // After the delete only b's reason-3 row is left.
            Assert.Equal(1, sp.DelYDForid(loss));
            Assert.Single(sp.GetKCYD(Today, Today, 0).Rows);
        }

        [Fact]
        public void TempSPZLClass_keeps_a_grid_of_new_variants_in_memory()
        {
            var tmp = new TempSPZLClass { con = Fresh() };
            // The table CreateTempDB returns is the one the getters read, so values set on it show
            // up through them.
            DataTable t = tmp.CreateTempDB();
            tmp.InsterNewSP();
            tmp.InsterNewSP();
            Assert.Equal(2, tmp.GetRowCount());
            // A new row has a null code and a cskc of 0.
            Assert.Null(tmp.GetTM(0));
            t.Rows[1]["sptm"] = "690001-XL";
            t.Rows[1]["spgg"] = "红";
            t.Rows[1]["spsize"] = "XL";
            t.Rows[1]["cskc"] = 5;
            Assert.Equal("690001-XL|红|XL|5|0", tmp.GetTM(1) + "|" + tmp.GetSPGG(1) + "|" + tmp.GetSize(1) + "|" + tmp.GetCSKC(1) + "|" + tmp.GetCSKC(0));
            // Calling CreateTempDB again starts with an empty table.
            tmp.CreateTempDB();
            Assert.Equal(0, tmp.GetRowCount());
        }

        [Fact]
        public void SPRKClass_adds_edits_and_reads_a_product_with_its_price_and_opening_stock()
        {
            var con = Fresh();
            var rk = new SPRKClass { con = con };
            var s = new SPRKStruct { spmc = "衬衫", sptm = "690009", spkh = "C01", spsize = "L", spdi_id = 1, splsj = 99, hyj1 = 89, abcl = true, SPZPSM = "送领带" };
            // A product goes in three steps: product row, price row, then SetSPZLForSPJGid links
            // the product to the price row; each returns 1.
            Assert.Equal(1, rk.SetSPZL(s));
            s.spzl_id = rk.GetNewSPZLid();
            Assert.Equal(1, rk.SetSPJG_Table(s));
            s.spjg_id = rk.GetNewSPJGid();
            Assert.Equal(1, rk.SetSPZLForSPJGid(s.spzl_id, s.spjg_id));

            var back = new SPRKStruct();
            // A lookup by code with id 0; zdlsj comes back as 99, the retail price, since it was
            // never set.
            Assert.True(rk.GetSPZLAndJG(0, "690009", ref back));
            Assert.Equal(s.spzl_id + "|衬衫|C01|L|99|89|99|送领带", back.spzl_id + "|" + back.spmc + "|" + back.spkh + "|" + back.spsize + "|" + back.splsj
                + "|" + back.hyj1 + "|" + back.zdlsj + "|" + back.SPZPSM);

            back.spmc = "长袖衬衫";
            // back holds the existing spzl_id, and the lookup by id afterwards shows the new name
            // with the same spjg_id.
            Assert.Equal(1, rk.SetSPZL(back));
            Assert.True(rk.GetSPZLAndJG(s.spzl_id, null, ref back));
            Assert.Equal("长袖衬衫|" + s.spjg_id, back.spmc + "|" + back.spjg_id);
            // An unknown code returns false.
            Assert.False(rk.GetSPZLAndJG(0, "000", ref back));

            back.pjjj = 40;
            // InsternullSPCK writes an opening row: reason 12, quantity 5, amount 5 × 40 = 200
            // taken from pjjj, and 初始值 in rkdh.
            int ck = rk.InsternullSPCK(back, 5);
            Assert.Equal("12|5.0|200.0|初始值", Scalar(con, "select CKYY||'|'||SPSL||'|'||SPJE||'|'||rkdh from spck_table where id=@p0", ck));
        }
    }
}
