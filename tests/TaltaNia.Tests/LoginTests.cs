using System.Windows.Forms;
using Xunit;

namespace TaltaNia.Tests
{
    /// <summary>
    /// ログイン：正しいパスワードだけが通り、違えば1016
    /// </summary>
    public class LoginTests
    {
        [Theory]
        [InlineData("secret1", DialogResult.OK, false)]
        [InlineData("wrong", DialogResult.None, true)]
        public void LoginAcceptsOnlyTheRightPassword(string typed, DialogResult expected, bool showsWrongPassword)
        {
            TestEnv.Reset();
            AdminData.Add(new AdminData { Name = "kanri", Password = AdminData.ToHash("secret1") });
            AdminData.Read();

            using (DialogCloser dialogs = new DialogCloser())
            using (LoginForm form = new LoginForm())
            {
                form.Show();
                form.passwordTxtBox.Text = typed;
                ((Button)form.AcceptButton).PerformClick();
                Assert.Equal(expected, form.DialogResult);
                Assert.Equal(showsWrongPassword, dialogs.Showed("1016"));
            }
        }
    }
}
