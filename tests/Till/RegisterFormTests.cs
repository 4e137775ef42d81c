using System;
using System.IO;
using System.Windows.Forms;
using pos;
using TordaVik;
using Xunit;

namespace tests
{
    // Sign-in through RegisterForm's own check, on the form's own controls (the form is not shown;
    // creating it needs an X display).
    public class RegisterFormTests
    {
        [Fact]
        public void RegisterForm_signs_in_with_the_right_password_and_refuses_a_wrong_an_empty_one_or_an_unknown_number()
        {
            string path = Path.Combine(Application.StartupPath, "Set.xml");
            string saved = File.ReadAllText(path);
            try
            {
                var con = TestDb.Fresh();
                var rc = new RegisterClass { con = con };
                Assert.Equal(1, rc.InsertYG("2002", "李四", "abc", 0));
                Assert.Equal(1, rc.InsertYG("3003", "王五", "", 0));
                int ind = Convert.ToInt32(TestDb.Scalar(con, "select ind from LSH_Table where ygh='2002'"));

                var f = new RegisterForm(con);
                var yghBox = (ComboBox)f.Controls.Find("YGHcombo", true)[0];
                var klBox = (TextBox)f.Controls.Find("KLBox", true)[0];
                var sm = (Label)f.Controls.Find("SMlab", true)[0];

                foreach (var attempt in new[] { new[] { "2002", "" }, new[] { "3003", "" }, new[] { "2002", "abd" }, new[] { "20", "abc" }, new[] { "1001", "abc" } })
                {
                    yghBox.Text = attempt[0];
                    klBox.Text = attempt[1];
                    Assert.False(f.CheckLogin());
                    Assert.False(string.IsNullOrEmpty(sm.Text));
                    Assert.True(f.cancel);
                    Assert.Null(f.ygh);
                }

                yghBox.Text = "2002";
                klBox.Text = "abc";
                Assert.True(f.CheckLogin());
                Assert.False(f.cancel);
                Assert.Equal("2002", f.ygh);
                Assert.Equal("李四", f.szymc);
                Assert.Equal(ind, f.order);
                Assert.Equal(ind, f.szyid);
                // The login is recorded for the next sign-in to show.
                string last = null;
                new SetTable().GetHardString("RXSETJTime", ref last);
                Assert.EndsWith("工号:2002", last);

                // The shipped account signs in.
                var g = new RegisterForm(con);
                ((ComboBox)g.Controls.Find("YGHcombo", true)[0]).Text = "1001";
                ((TextBox)g.Controls.Find("KLBox", true)[0]).Text = "1001";
                Assert.True(g.CheckLogin());
                Assert.Equal("1001", g.ygh);
            }
            finally
            {
                File.WriteAllText(path, saved);
            }
        }
    }
}
