using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using pos;
using TordaVik;
using Xunit;

namespace tests
{
    // The till's mobile-order picker, cash drawer view and front-desk settings, driven through
    // their own controls and methods without being shown (creating a form needs an X display).
    public class FrontDeskDialogsTests
    {
        static T Get<T>(Form f, string name) where T : Control
        {
            return (T)f.Controls.Find(name, true)[0];
        }

        [Fact]
        public void SJDDForm_offers_only_todays_unsettled_orders_with_their_lines_and_returns_the_picked_one()
        {
            var con = TestDb.Fresh();
            TestDb.Exec(con, "insert into XSY_Table (mc, xsgh) values ('王五', '07')");
            int xsy = Convert.ToInt32(TestDb.Scalar(con, "select max(id) from XSY_Table"));
            var av = new APPVisterClass { con = con };
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            int open = av.InsertDDNewRow(new DDtb { _id = "1", ddh = "A001", ddtime = now, xsy_id = xsy.ToString(), stat = "0" });
            av.InsertDDmxNewRow(new DDmxtb { _id = "1", spzl_id = "5", mc = "衬衫", sl = "2", lsj = "49.9", je = "99.8" }, open);
            av.InsertDDmxNewRow(new DDmxtb { _id = "2", spzl_id = "6", mc = "长裤", sl = "1", lsj = "80", je = "80" }, open);
            int settled = av.InsertDDNewRow(new DDtb { _id = "2", ddh = "A002", ddtime = now, xsy_id = xsy.ToString(), stat = "0" });
            av.UpdataLSDH(settled, "20240101000001-01");
            av.InsertDDNewRow(new DDtb { _id = "3", ddh = "A003", ddtime = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss"), xsy_id = "0", stat = "0" });

            var f = new SJDDForm(con);
            var dd = Get<DataGridView>(f, "DDdataGrid");
            Assert.Equal(1, dd.Rows.Count);
            dd.CurrentCell = dd.Rows[0].Cells[0];
            Assert.Equal(2, Get<DataGridView>(f, "MXdataGrid").Rows.Count);
            Assert.True(f.cancel);
            Assert.True(f.SelDD());
            Assert.False(f.cancel);
            Assert.Equal(open, f.cldd_id);
            Assert.Equal(xsy, f.xsy_id);
            Assert.Equal("王五", f.xsymc);

            // Yesterday's order is offered on its own day; with no order, nothing can be taken.
            var g = new SJDDForm(con);
            Get<DateTimePicker>(g, "DDdate").Value = DateTime.Today.AddDays(-1);
            Assert.Equal(1, Get<DataGridView>(g, "DDdataGrid").Rows.Count);
            Get<DateTimePicker>(g, "DDdate").Value = DateTime.Today.AddDays(-2);
            Assert.Equal(0, Get<DataGridView>(g, "DDdataGrid").Rows.Count);
            Assert.False(g.SelDD());
            Assert.True(g.cancel);
        }

        [Fact]
        public void CKQXForm_shows_float_added_cash_sales_and_total_and_refuses_a_non_numeric_amount()
        {
            var con = TestDb.Fresh();
            var pq = new PosQtDataLibClass { con = con };
            // A cash sale before the float is set does not count.
            TestDb.Exec(con, "insert into SPQTXS_Table (QTLSH, xjje, Time) values ('a', 7, @p0)", DateTime.Now.AddMinutes(-5).ToString("yyyy-MM-dd HH:mm:ss"));
            var f = new CKQXForm { tempposqtdatalibclas = pq };

            var je = Get<TextBox>(f, "JEBox");
            je.Text = "100";
            Assert.True(f.SaveJE(true));
            TestDb.Exec(con, "insert into SPQTXS_Table (QTLSH, xjje, Time) values ('b', 30, @p0)", DateTime.Now.AddMinutes(1).ToString("yyyy-MM-dd HH:mm:ss"));
            je.Text = "20";
            Assert.True(f.SaveJE(false));
            je.Text = "5";
            Assert.True(f.SaveJE(false));
            je.Text = "abc";
            Assert.False(f.SaveJE(false));
            Assert.False(f.SaveJE(true));
            Assert.False(string.IsNullOrEmpty(Get<Label>(f, "SMlab").Text));

            f.ShowQX();
            Assert.Equal("100.00", Get<Label>(f, "INIJElab").Text);
            Assert.Equal("25.00", Get<Label>(f, "ZJJElab").Text);
            Assert.Equal("30.00", Get<Label>(f, "XJSRlab").Text);
            Assert.Equal("155.00", Get<Label>(f, "HJlab").Text);

            // A new float starts the added cash again.
            je.Text = "50";
            Assert.True(f.SaveJE(true));
            Assert.Equal("0.00", Get<Label>(f, "ZJJElab").Text);
            Assert.Equal("80.00", Get<Label>(f, "HJlab").Text);
        }

        [Fact]
        public void HelpForm_saves_caption_tooltips_and_receipt_labels_to_Set_xml_adding_a_missing_key()
        {
            string path = Path.Combine(Application.StartupPath, "Set.xml");
            string saved = File.ReadAllText(path);
            try
            {
                var doc = new XmlDocument();
                doc.Load(path);
                doc.DocumentElement.RemoveChild(doc.DocumentElement.SelectSingleNode("Toolip"));
                doc.Save(path);

                var f = new HelpForm();
                Assert.False(Get<CheckBox>(f, "Toolipcheck").Checked);
                Get<TextBox>(f, "PosBTBox").Text = "新店收银";
                Get<CheckBox>(f, "Toolipcheck").Checked = true;
                var grid = Get<DataGridView>(f, "XPdataGrid");
                grid.Rows[0].Cells[1].Value = "新店";       // XPBT
                grid.Rows[10].Cells[2].Value = false;       // XJX, the cash line switch
                f.SaveSet();

                var set = new SetTable();
                string s = null;
                int i = -1;
                Assert.True(set.GetHardString("PosBT", ref s));
                Assert.Equal("新店收银", s);
                Assert.True(set.GetHardValue("Toolip", ref i));
                Assert.Equal(1, i);
                set.GetHardString("XPBT", ref s);
                Assert.Equal("新店", s);
                set.GetHardValue("XJX", ref i);
                Assert.Equal(0, i);
                // What was not touched keeps its value, leading spaces included.
                set.GetHardString("SPSL", ref s);
                Assert.Equal(" 数量", s);
                set.GetHardString("PR", ref s);
                Assert.Equal("没有票据打印机", s);
                set.GetHardString("QXZL", ref s);
                Assert.Equal("27,112,0,60,255", s);
                set.GetHardValue("PosMax", ref i);
                Assert.Equal(1, i);
            }
            finally
            {
                File.WriteAllText(path, saved);
            }
        }
    }
}
