/*
 * Checks the login form against one stored administrator, and checks the key filter of TextBoxEx.
 * The login theory types a password and clicks the form's accept button, then checks the
 * DialogResult and whether message 1016 was recorded. The second test calls the protected key
 * handler directly to see that handlers run even for a rejected character.
 */
using System.Collections.Generic;
using System.Reflection;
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
            // The stored password is the hash of secret1, and typing plain secret1 must pass, so
            // the typed text is compared after hashing.
            AdminData.Add(new AdminData { Name = "kanri", Password = AdminData.ToHash("secret1") });
            AdminData.Read();

            using (DialogCloser dialogs = new DialogCloser())
            using (LoginForm form = new LoginForm())
            {
                form.Show();
                form.passwordTxtBox.Text = typed;
                ((Button)form.AcceptButton).PerformClick();
                // A wrong password leaves the form open with DialogResult still None.
                Assert.Equal(expected, form.DialogResult);
                Assert.Equal(showsWrongPassword, dialogs.Showed("1016"));
            }
        }

        [Fact]
        public void TextBoxExRaisesKeyPressAndStillRejectsOtherCharacters()
        {
            TestEnv.Reset();
            // パスワード欄と同じ入力制限（英数字・記号）
            using (TextBoxEx box = new TextBoxEx { Pattern = Constants.InputLimitations.Pattern2 })
            {
                var seen = new List<char>();
                box.KeyPress += (sender, e) => seen.Add(e.KeyChar);
                var keys = new[] { new KeyPressEventArgs('a'), new KeyPressEventArgs('あ') };
                foreach (KeyPressEventArgs key in keys)
                {
                    // OnKeyPress is protected, so it is reached through reflection; this runs the
                    // override together with the KeyPress handlers.
                    typeof(TextBoxEx).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { key });
                }
                Assert.Equal(new[] { 'a', 'あ' }, seen);
                // Both keys reach the handler, but only the character outside Pattern2 is marked
                // Handled, which means it is rejected.
                Assert.Equal(new[] { false, true }, new[] { keys[0].Handled, keys[1].Handled });
            }
        }
    }
}
