/*
 * These tests check the library's Excel exports of members, stocktake rows and product prices, and
 * its Excel import, by reading the written .xls files back with NPOI. Each export test fills a
 * fresh database, loads the library class's table and calls its export. The result is then checked
 * cell by cell against Sheet1. Cells turns a row into doubles for numeric cells, strings for the
 * others and null for absent cells, so one assertion covers a whole row.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using TordaVik;
using Xunit;
using static tests.TestDb;

namespace tests
{
    public class ExcelTests
    {
        private static string NewFile(string name)
        {
            string file = Path.Combine(Application.StartupPath, name);
            // Deleting a missing file does nothing, so every test starts with no file at all.
            // CreateExecl depends on this, because it refuses a workbook that already holds
            // Sheet1.
            File.Delete(file);
            return file;
        }

        private static ISheet ReadSheet(string file)
        {
            using (FileStream stream = File.OpenRead(file))
                return new HSSFWorkbook(stream).GetSheet("Sheet1");
        }

        private static object[] Cells(ISheet sheet, int row, int count = -1)
        {
            IRow r = sheet.GetRow(row);
            // With the default count of -1 the array reaches LastCellNum, which is one past the
            // last cell's index, so it covers the whole row. A smaller count keeps only the
            // leading cells, which lets the tests leave out date cells.
            object[] cells = new object[count < 0 ? r.LastCellNum : count];
            for (int i = 0; i < cells.Length; i++)
            {
                ICell c = r.GetCell(i);
                // A date cell is numeric and would come back here as its serial number, which is
                // why the tests check date cells separately through DateCellValue.
                cells[i] = c == null ? null : c.CellType == CellType.Numeric ? (object)c.NumericCellValue : c.StringCellValue;
            }
            return cells;
        }

        // 可口可乐 (500ml, 瓶, member price 3.20), with 10 taken in for 25.00 and 2 sold for 7.00 at a cost of 5.00.
        private static int AddProduct(SQLiteConnection con)
        {
            int id = Product(con, "可口可乐", "6900000000011", 3.5);
            Exec(con, "update SPZL_Table set spgg='500ml',spdw='瓶'; update SPJG_Table set HYJ=3.2");
            SPCKRKClass ck = new SPCKRKClass(id, con);
            Assert.NotEqual(0, ck.SPRK(1, 10, 0, 0, 25, 0, 0, 0, null, null));
            Assert.NotEqual(0, ck.SPCK(2, -2, 7, 5, -5, 0, 0, 0, null, null));
            return id;
        }

        [Fact]
        public void CreateExecl_writes_the_loaded_members_and_the_total_row_to_an_xls_and_refuses_an_existing_sheet()
        {
            SQLiteConnection con = Fresh();
            HYTable hy = new HYTable();
            hy.con = con;
            Assert.Equal(1, hy.InsertHY("8001", "张三", "北京路1号", 0, "13800000001", "05-01", "", 1, 0, true, 120));
            Assert.Equal(1, hy.InsertHY("8002", "李四", "", 0, "13800000002", "", "", 1, 0, true, 0));
            hy.GetCurrentTB(null);
            string file = NewFile("members.xls");

            Assert.True(hy.CreateExecl(file));

            ISheet sheet = ReadSheet(file);
            Assert.Equal(new object[] { "序号", "卡号", "卡类型", "姓名", "电话", "地址", "消费次数", "总积分", "可用积分", "充值余额", "办卡时间", "生日" }, Cells(sheet, 0));
            // Only the first ten cells are compared. 卡类型 has no cell and reads as null, and the
            // card date in cell 10 is checked on its own as the day of the test run.
            Assert.Equal(new object[] { 1.0, "8001", null, "张三", "13800000001", "北京路1号", 0.0, 120.0, 120.0, 0.0 }, Cells(sheet, 1, 10));
            Assert.Equal(DateTime.Today, sheet.GetRow(1).GetCell(10).DateCellValue);
            Assert.Equal("05-01", sheet.GetRow(1).GetCell(11).StringCellValue);
            Assert.Equal(new object[] { 2.0, "8002", null, "李四" }, Cells(sheet, 2, 4));
            // The total row holds only the label and the sum of 充值余额, which is 0 for both members.
            // The other columns, the points included, are left empty.
            Assert.Equal(new object[] { null, "合计:", null, null, null, null, null, null, null, 0.0 }, Cells(sheet, 3));
            // Rows 0 to 3 are the header, the two members and the total row, with nothing after
            // them.
            Assert.Equal(3, sheet.LastRowNum);

            // The workbook already holds Sheet1, so a second export into it fails.
            Assert.False(hy.CreateExecl(file));
        }

        [Fact]
        public void GetExeclTB_reads_the_last_sheet_with_its_header_as_column_names_and_gives_null_for_a_missing_file()
        {
            string file = NewFile("import.xls");
            HSSFWorkbook workbook = new HSSFWorkbook();
            // This extra sheet's name sorts first in ordinal order, since 'A' comes before any CJK
            // character. Because 会员 is the one read, the import takes the last table listed rather
            // than the first.
            workbook.CreateSheet("A说明").CreateRow(0).CreateCell(0).SetCellValue("不读");
            ISheet sheet = workbook.CreateSheet("会员");
            IRow row = sheet.CreateRow(0);
            row.CreateCell(0).SetCellValue("卡号");
            row.CreateCell(1).SetCellValue("姓名");
            row.CreateCell(2).SetCellValue("积分");
            row = sheet.CreateRow(1);
            row.CreateCell(0).SetCellValue("8001");
            row.CreateCell(1).SetCellValue("张三");
            // Because the first filled cell under 积分 is numeric, the column is typed double and
            // 120 comes back as 120.0.
            row.CreateCell(2).SetCellValue(120);
            row = sheet.CreateRow(2);
            row.CreateCell(0).SetCellValue("8002");
            // Row 2 has no 姓名 cell, so that value reads as DBNull in the imported table.
            row.CreateCell(2).SetCellValue(35.5);
            using (FileStream stream = File.Create(file))
                workbook.Write(stream);
            HYTable hy = new HYTable();

            DataTable tb = hy.GetExeclTB(file);

            Assert.Equal(new[] { "卡号", "姓名", "积分" }, new[] { tb.Columns[0].ColumnName, tb.Columns[1].ColumnName, tb.Columns[2].ColumnName });
            Assert.Equal(2, tb.Rows.Count);
            Assert.Equal(new object[] { "8001", "张三", 120.0 }, tb.Rows[0].ItemArray);
            Assert.Equal(new object[] { "8002", DBNull.Value, 35.5 }, tb.Rows[1].ItemArray);
            // NewFile has just deleted this path, so the import is given a file that does not
            // exist.
            Assert.Null(hy.GetExeclTB(NewFile("missing.xls")));
        }

        [Fact]
        public void PDClass_CreateExecl_writes_the_stocktake_rows_as_text()
        {
            SQLiteConnection con = Fresh();
            int id = AddProduct(con);
            PDClass pd = new PDClass();
            pd.con = con;
            DataTable tb = pd.GetCurrentTB();
            // Stock is 8 after AddProduct (10 taken in, 2 sold). A count of 7.5 leaves a shortfall
            // of 0.5, and the export shows that as "0.5".
            Assert.Equal(0, pd.InsertPDTable(id, 7.5));
            // The stocktake time is set by the library, so it is taken from the loaded table. The
            // exported cell must equal it as text.
            string sj = Convert.ToString(tb.Rows[0]["sj"]);
            string file = NewFile("stocktake.xls");

            Assert.True(pd.CreateExecl(file));

            ISheet sheet = ReadSheet(file);
            Assert.Equal(new object[] { "序号", "名称", "条码", "单位", "库存数量", "盘点数量", "不符数量", "盘点时间" }, Cells(sheet, 0));
            // Even the quantities are written as strings ("8", "7.5", "0.5"), while the row number
            // stays numeric.
            Assert.Equal(new object[] { 1.0, "可口可乐", "6900000000011", "瓶", "8", "7.5", "0.5", sj }, Cells(sheet, 1));
            Assert.Equal(1, sheet.LastRowNum);
        }

        [Fact]
        public void CreateExeclForJG_writes_each_product_with_its_prices_stock_and_sales()
        {
            SQLiteConnection con = Fresh();
            SPZLAndJGClass sp = new SPZLAndJGClass { con = con };
            AddProduct(con);
            // The products are loaded before the export, as in the other tests, where a Get call
            // loads the table that is then written out.
            Assert.NotNull(sp.GetAllSPZL(null, "2000-01-01 00:00:00", false));
            string file = NewFile("prices.xls");

            Assert.True(sp.CreateExeclForJG(file));

            ISheet sheet = ReadSheet(file);
            Assert.Equal(new object[] { "序号", "名称", "编码", "规格", "单位", "货号", "零售价", "毛利率", "会员价", "库存量", "进价", "库存金额", "售出数量", "毛利润", "销售额" }, Cells(sheet, 0));
            // 8 left of 10 taken in for 25.00 less 5.00 of cost sold: 20.00, 2.50 each; margin rate 1 - round(2.5/3.5, 2).
            Assert.Equal(new object[] { 1.0, "可口可乐", "6900000000011", "500ml", "瓶", "H6900000000011", 3.5, 0.29, 3.2, 8.0, 2.5, 20.0, 2.0, 2.0, 7.0 }, Cells(sheet, 1));
            Assert.Equal(1, sheet.LastRowNum);
        }
    }
}
