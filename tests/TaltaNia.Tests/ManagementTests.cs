/*
 * Drives ManagementForm through its tabs and buttons as a user would, then rereads the admin,
 * crew, car and area masters from disk to see what was saved. Press selects a tab and optionally a
 * list row, fills the first two TextBoxEx boxes of that tab, and clicks a named button. Refused
 * clears the collected messages, runs one action, and checks that a given message ID appeared.
 * DialogCloser gathers the messages the form shows. LogOut clears the static login so that an
 * earlier test's login cannot block removals.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TaltaNia.Tests
{
    /// <summary>
    /// マスタ管理画面（管理者・乗務員・車両・運行区域）
    /// </summary>
    public class ManagementTests
    {
        [Fact]
        public void MainMenuKeepsTheFourMastersInTheirFiles()
        {
            TestEnv.Reset();
            // A login left behind by another test would make that administrator impossible to
            // remove, so it is cleared first.
            LogOut();
            using (var closer = new DialogCloser())
            using (var form = Open(new ManagementForm()))
            {
                Press(form, "admin", "Add", null, "管理者A", "pass1");
                Press(form, "admin", "Add", null, "管理者B", "pass2");
                Press(form, "crew", "Add", null, "12", "山田");
                Press(form, "car", "Add", null, "AB123456", "1号車");
                // A comma is accepted in a car code and comes back from the file as part of the
                // code.
                Press(form, "car", "Add", null, "CD,12345", "2号車");
                Press(form, "area", "Add", null, "7", "東京");
                // Selects the row whose text is 12 and changes both its code and its name.
                Press(form, "crew", "Update", "12", "13", "山田太郎");
                Press(form, "admin", "Remove", "管理者B");
                // 表示されたのは削除の確認（はい）のみ
                Assert.True(closer.Showed("1037"));
                Assert.Single(closer.Messages);
            }

            AdminData.Read();
            CrewData.Read();
            CarData.Read();
            AreaData.Read();
            // The administrator password is saved as its hash, not as typed.
            Assert.Equal(new[] { "管理者A," + AdminData.ToHash("pass1") }, AdminData.List.Select(d => d.Name + "," + d.Password));
            Assert.Equal(new[] { "13,山田太郎" }, CrewData.List.Select(d => d.Code + "," + d.Name));
            Assert.Equal(new[] { "AB123456,1号車", "CD,12345,2号車" }, CarData.List.Select(d => d.Code + "," + d.Name));
            Assert.Equal(new[] { "7,東京" }, AreaData.List.Select(d => d.Code + "," + d.Name));
        }

        [Fact]
        public void ChangeCarReturnsTheChosenCar()
        {
            TestEnv.Reset();
            CarData.Add(new CarData { Code = "AB123456", Name = "1号車" });
            CarData.Add(new CarData { Code = "CD123456", Name = "2号車" });
            using (new DialogCloser())
            using (var form = new ManagementForm(DisplayType.ChangeCar) { ChangeCarData = new CarData { Code = "AB123456" } })
            {
                Open(form);
                // ChangeCar mode leaves only the car tab and preselects the car given in
                // ChangeCarData.
                Assert.Equal("carTabPage", Find<TabControl>(form, "tabControl").TabPages.Cast<TabPage>().Single().Name);
                Assert.Equal("AB123456", Find<ListView>(form, "carListView").SelectedItems[0].Text);
                Press(form, "car", "Add", null, "EF123456", "3号車");
                Find<Button>(form, "okButton").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                // After an add, OK returns the car just added, not the preselected one.
                Assert.Equal("3号車", form.ChangeCarData.Name);
            }
        }

        [Fact]
        public void WrongInputDuplicatesAndCodesOutOfRangeAreRefused()
        {
            TestEnv.Reset();
            using (var closer = new DialogCloser())
            using (var form = Open(new ManagementForm()))
            {
                // The area list is still empty here, so Remove has no row to act on.
                Refused(closer, "1045", () => Press(form, "area", "Remove"));
                Press(form, "admin", "Add", null, "管理者A", "pass1");
                Press(form, "crew", "Add", null, "12", "山田");
                Press(form, "crew", "Add", null, "13", "鈴木");
                Press(form, "car", "Add", null, "AB123456", "1号車");
                Press(form, "area", "Add", null, "7", "東京");

                // A missing code, a name of spaces only, and a comma in a car name are each
                // refused; the rereads at the end confirm nothing was written.
                Refused(closer, "1039", () => Press(form, "crew", "Add", null, "", "佐藤"));
                Refused(closer, "1040", () => Press(form, "area", "Add", null, "8", "   "));
                Refused(closer, "1042", () => Press(form, "car", "Add", null, "CD123456", "2,号車"));

                Refused(closer, "1041", () => Press(form, "admin", "Add", null, "管理者A", "pass2"));
                Refused(closer, "1041", () => Press(form, "crew", "Add", null, "12", "佐藤"));
                // An update that would turn code 13 into the existing 12 counts as a duplicate
                // just like an add does.
                Refused(closer, "1041", () => Press(form, "crew", "Update", "13", "12", "鈴木"));
                Refused(closer, "1041", () => Press(form, "car", "Add", null, "AB123456", "2号車"));
                Refused(closer, "1041", () => Press(form, "area", "Add", null, "7", "大阪"));

                // Out-of-range codes include 9 digits for crew, 4 characters or a leading '{' for
                // a car, and 10000 for an area.
                Refused(closer, "1043", () => Press(form, "crew", "Add", null, "123456789", "佐藤"));
                Refused(closer, "1043", () => Press(form, "car", "Add", null, "AB12", "2号車"));
                Refused(closer, "1043", () => Press(form, "car", "Add", null, "{B123456", "2号車"));
                Refused(closer, "1043", () => Press(form, "area", "Update", "7", "10000", "東京"));
            }

            CrewData.Read();
            CarData.Read();
            AreaData.Read();
            // Only the rows added before the refused attempts remain.
            Assert.Equal(new[] { "12,山田", "13,鈴木" }, CrewData.List.Select(d => d.Code + "," + d.Name));
            Assert.Equal(new[] { "AB123456" }, CarData.List.Select(d => d.Code));
            Assert.Equal(new[] { "7,東京" }, AreaData.List.Select(d => d.Code + "," + d.Name));
        }

        [Fact]
        public void AMasterOverTenThousandRowsTakesNoMoreUntilARowIsRemoved()
        {
            TestEnv.Reset();
            string path = Path.Combine(ConfigData.Settings.Path.DataFolderFullPath, ConfigData.Settings.Path.AreaMasterFile);
            // Codes run from 0 to 9999 and then 0 repeats on the last line, giving 10001 lines.
            File.WriteAllLines(path, Enumerable.Range(0, 10001).Select(i => (i % 10000) + ",区域" + i));
            AreaData.Read();
            using (var closer = new DialogCloser())
            using (var form = Open(new ManagementForm()))
            {
                // Opening the form with the over-full master shows 1049, and adding a row is then
                // refused with 1038.
                Assert.True(closer.Showed("1049"));
                Refused(closer, "1038", () => Press(form, "area", "Add", null, "7", "東京"));
                closer.Messages.Clear();
                Press(form, "area", "Remove", "9999");
                // The file is written as 9999 lines after one removal, so the form held 10000
                // rows, not all 10001 lines of the file.
                Assert.Equal(9999, File.ReadAllLines(path).Length);
                // With one slot free, the removed code 9999 can be added again.
                Press(form, "area", "Add", null, "9999", "東京");
                // 表示されたのは削除の確認（はい）のみ
                Assert.True(closer.Showed("1037"));
                Assert.Single(closer.Messages);
            }

            AreaData.Read();
            Assert.Equal(10000, AreaData.List.Count());
            Assert.Equal("東京", AreaData.Search(9999).Name);
        }

        [Fact]
        public void TheLoggedInAdministratorCannotBeRemoved()
        {
            TestEnv.Reset();
            try
            {
                using (var closer = new DialogCloser())
                using (var form = Open(new ManagementForm()))
                {
                    Press(form, "admin", "Add", null, "管理者A", "pass1");
                    Press(form, "admin", "Add", null, "管理者B", "pass2");
                    // Authenticate makes 管理者A the logged-in administrator, which is why removing
                    // that row is refused with 1036 while 管理者B can still be removed.
                    Assert.True(AdminData.Authenticate(new AdminData { Name = "管理者A", Password = AdminData.ToHash("pass1") }));
                    Refused(closer, "1036", () => Press(form, "admin", "Remove", "管理者A"));
                    Press(form, "admin", "Remove", "管理者B");
                }

                AdminData.Read();
                Assert.Equal(new[] { "管理者A" }, AdminData.List.Select(d => d.Name));
            }
            finally
            {
                // The login state is static, so it is cleared even when an assertion fails.
                LogOut();
            }
        }

        /// <summary>ログイン状態（静的、IDで照合）を消す：他のテストのログインが削除を妨げないように</summary>
        private static void LogOut()
        {
            // The property is static, so the target object passed is null.
            typeof(AdminData).GetProperty("LoginAdminData").SetValue(null, null);
        }

        /// <summary>画面を非モーダルで表示する</summary>
        private static ManagementForm Open(ManagementForm form)
        {
            form.Show();
            // Processes pending window messages so the form finishes loading before its controls
            // are used.
            Application.DoEvents();
            return form;
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too; Single fails the test when the name is missing or
            // appears twice.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>マスタのタブを開き、一覧の行(key)を選び、入力して、ボタンを押す</summary>
        private static void Press(Form form, string master, string button, string key = null, string text1 = null, string text2 = null)
        {
            TabControl tab = Find<TabControl>(form, "tabControl");
            // Tab, list and button names are built from master, e.g. carTabPage, carListView and
            // carAddButton.
            tab.SelectedTab = Find<TabPage>(form, master + "TabPage");
            Application.DoEvents();
            if (key != null)
            {
                // The key must match exactly one row's first-column text.
                Find<ListView>(form, master + "ListView").Items.Cast<ListViewItem>().Single(i => i.Text == key).Selected = true;
            }
            // Takes only the direct children of the selected page, in Controls order: the first
            // box holds the code or name, the second the name or password.
            TextBoxEx[] boxes = tab.SelectedTab.Controls.OfType<TextBoxEx>().ToArray();
            // A null argument leaves the box's current text unchanged.
            boxes[0].Text = text1 ?? boxes[0].Text;
            boxes[1].Text = text2 ?? boxes[1].Text;
            Find<Button>(form, master + button + "Button").PerformClick();
        }

        /// <summary>操作が断られ、指定のメッセージが表示されること</summary>
        private static void Refused(DialogCloser closer, string msgID, Action act)
        {
            // Clearing first ensures the check sees only the messages caused by this action.
            closer.Messages.Clear();
            act();
            // On failure, the assertion message lists every message that was shown, to reveal
            // which one appeared instead.
            Assert.True(closer.Showed(msgID), msgID + ": " + string.Join(" / ", closer.Messages));
        }
    }
}
