using System.Windows.Forms;
using pos;
using TordaVik;
using Xunit;

namespace tests
{
    // Sign-in through RegisterForm's own check, on the form's own controls (the form is not shown;
    // creating it needs an X display). A sign-in that succeeds is tested through the till's shift
    // change.
    public class RegisterFormTests
    {
        [Fact]
        public void RegisterForm_refuses_a_wrong_password_or_an_unknown_number()
        {
            var con = TestDb.Fresh();
            new RegisterClass { con = con }.InsertYG("2002", "李四", "abc", 0);
            var f = new RegisterForm(con);
            var yghBox = (ComboBox)f.Controls.Find("YGHcombo", true)[0];
            var klBox = (TextBox)f.Controls.Find("KLBox", true)[0];
            var sm = (Label)f.Controls.Find("SMlab", true)[0];

            foreach (var attempt in new[] { new[] { "2002", "abd", "密码错误，请重新输入！" }, new[] { "20", "abc", "工号错误，请重新选择或输入工号！" } })
            {
                yghBox.Text = attempt[0];
                klBox.Text = attempt[1];
                Assert.False(f.CheckLogin());
                Assert.Equal(attempt[2], sm.Text);
                Assert.True(f.cancel);
                Assert.Null(f.ygh);
            }
        }
    }
}
