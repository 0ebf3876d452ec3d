/*
 * Loads two saved trips, on different days and with different drivers and cars, then fills in the
 * main menu's search fields and checks which drive numbers the search lists. The same setup checks
 * the subtotal and total rows of the list print. A second test checks that reading one more trip
 * for a known car is seen as a data-folder change, and that the car-code relation file keeps one
 * row per car.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TaltaNia.Data;
using Xunit;

namespace TaltaNia.Tests
{
    /// <summary>
    /// 保存した運行データの検索（メインメニューの検索条件）
    /// </summary>
    public class SearchTests
    {
        /// <summary>
        /// 3000 samples at 72 km/h, 10 m each, make 30.0 km in 25 minutes of driving, with 10 s
        /// stopped at each end.
        /// </summary>
        private static readonly HudfTrip Yamada = new HudfTrip
        {
            DriveNo = 1, Start = new DateTime(2024, 5, 10, 8, 0, 0), DriverCode = 123, Id = "AB12CD34",
            Speed = new[] { (0, 20), (720, 3000), (0, 20) }, DriverName = "山田太郎", CarName = "品川500あ1234",
        };

        /// <summary>
        /// 4000 samples at 36 km/h, 5 m each, make 20.0 km in 33 min 20 s of driving, with 5 s
        /// stopped at each end.
        /// </summary>
        private static readonly HudfTrip Sato = new HudfTrip
        {
            DriveNo = 2, Start = new DateTime(2024, 5, 12, 13, 0, 0), DriverCode = 456, Id = "XY98ZW76",
            Speed = new[] { (0, 10), (360, 4000), (0, 10) }, DriverName = "佐藤花子", CarName = "足立300さ5678",
        };

        /// <summary>2件を読み取り、メインメニューを開く</summary>
        private static MainMenuForm ReadAndOpenMenu()
        {
            TestEnv.Reset();
            // Both trips go into one file, and Reset has just emptied the folders, so only these
            // two are loaded.
            File.WriteAllBytes(Path.Combine(ConfigData.Settings.Path.OnlineFolderPath, "T0001.hudf"), HudfBuilder.Hudf(Yamada, Sato));
            Assert.Equal(ErrorCode.None, DriveData.LoadDigiTachoData("").ReturnCode);
            MainMenuForm form = new MainMenuForm();
            form.Show();
            return form;
        }

        private static int[] Search(MainMenuForm form, DialogCloser dialogs, string driver, string car, DateTime? begin, DateTime? end)
        {
            // The list is cleared first, so the returned numbers come only from this search.
            form.SetDriveDataList(new System.Collections.Generic.List<DriveData>());
            // A null condition selects the unspecified entry; an unticked date still gets today as
            // its picker value.
            form.searchDriverComboBox.SelectedItem = driver ?? Constants.Strings.Unspecified;
            form.searchCarComboBox.SelectedItem = car ?? Constants.Strings.Unspecified;
            form.beginCheckBox.Checked = begin.HasValue;
            form.beginPicker.Value = begin ?? DateTime.Today;
            form.endCheckBox.Checked = end.HasValue;
            form.endPicker.Value = end ?? DateTime.Today;
            Ui.Click(form, "検索");
            // Drive numbers are sorted, so the result does not depend on list order.
            return form.DriveDataList.Select(d => d.OptionData.DriveNo).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void SearchFindsTripsByDriverCarAndPeriod()
        {
            using (DialogCloser dialogs = new DialogCloser())
            using (MainMenuForm form = ReadAndOpenMenu())
            {
                Assert.Equal(new[] { 1, 2 }, Search(form, dialogs, null, null, null, null));
                Assert.Equal(new[] { 1 }, Search(form, dialogs, "山田太郎", null, null, null));
                Assert.Equal(new[] { 2 }, Search(form, dialogs, null, "足立300さ5678", null, null));
                // A begin date of 5/11 keeps the 5/12 trip and drops the 5/10 one.
                Assert.Equal(new[] { 2 }, Search(form, dialogs, null, null, new DateTime(2024, 5, 11), null));
                // A period ending 5/10 still includes the trip that started 5/10 08:00, so the end
                // day counts in full.
                Assert.Equal(new[] { 1 }, Search(form, dialogs, null, null, new DateTime(2024, 5, 1), new DateTime(2024, 5, 10)));
                Assert.Empty(dialogs.Messages);

                // どの条件にも合わなければ1015
                Assert.Empty(Search(form, dialogs, "山田太郎", "足立300さ5678", null, null));
                // One trip's driver with the other trip's car matches nothing; the search then
                // shows message 1015 and leaves the list empty.
                Assert.True(dialogs.Showed("1015"));

                // 一覧印刷：30km・25分と20km・33分の小計と合計（記録時間、距離、走行時間、運行日数）
                Search(form, dialogs, null, null, null, null);
                using (PrintPreviewListForm print = new PrintPreviewListForm { DriveDataList = form.DriveDataList, SearchCondition = form.SearchCondition })
                {
                    print.Show();
                    // The printed document is read from a non-public field of the form.
                    var doc = (C1.C1Preview.C1PrintDocument)typeof(PrintPreviewListForm).GetField("doc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(print);
                    var texts = doc.Pages.SelectMany(page => page.Items).Where(i => i.Kind == C1.C1Preview.PageItemKind.Text && !string.IsNullOrWhiteSpace(i.Text)).ToList();
                    // For each subtotal or total label, the texts on the same top edge to its
                    // right are read from left to right.
                    string[][] sums = texts.Where(i => i.Text == "小　計" || i.Text == "合　計")
                        .Select(label => texts.Where(i => i.Bounds.Top == label.Bounds.Top && i.Bounds.Left > label.Bounds.Left).OrderBy(i => i.Bounds.Left).Select(i => i.Text).ToArray()).ToArray();
                    // Subtotal and total are equal: 30 + 20 = 50.0 km, 2 days, and record time
                    // 25:20 + 33:30 = 58:50 and drive time 25:00 + 33:20 = 58:20, both shown as
                    // 0:58.
                    Assert.Equal(new[] { new[] { "50.0", "2", "0:58", "0:58" }, new[] { "50.0", "2", "0:58", "0:58" } }, sums);
                }
            }
        }

        [Fact]
        public void DataFolderChangeIsSeenAndRelationFileHasNoDuplicates()
        {
            using (MainMenuForm form = ReadAndOpenMenu())
            {
                DataFolderManager manager = new DataFolderManager(ConfigData.Settings.Path.RecDataFolderFullPath);
                manager.Load(Constants.Files.CarCodeRelationDiffConfirmationFilePath);
                // Right after the read, the managed folder matches the saved confirmation state.
                Assert.False(manager.IsModifies(manager.SearchManagedFolder()));

                // 同じ車両の運行をもう1件読むと、フォルダの変化が分かり、リレーションは重複しない
                HudfTrip again = new HudfTrip { DriveNo = 3, Start = new DateTime(2024, 5, 13, 9, 0, 0), DriverCode = 123, Id = "AB12CD34", Speed = new[] { (300, 100) }, CarName = "品川500あ1234" };
                File.WriteAllBytes(Path.Combine(ConfigData.Settings.Path.OnlineFolderPath, "T0002.hudf"), HudfBuilder.Hudf(again));
                // The read button loads the new file through the menu, which changes the data
                // folder.
                Ui.Click(form, "データ読み取り");
                Assert.True(manager.IsModifies(manager.SearchManagedFolder()));

                CarCodeRelationFileManager.Create();
                // The third trip reuses the first trip's ID and car, so the rebuilt relation file
                // still lists each car code once.
                Assert.Equal(new[] { "AB12CD34,品川500あ1234", "XY98ZW76,足立300さ5678" },
                    CarCodeRelationFileAccessor.Read(Constants.Files.CarCodeRelationFilePath).Select(r => r.CarCode + "," + r.CarName).OrderBy(s => s));
                // The car box offers the unspecified entry plus the two distinct car names.
                Assert.Equal(new[] { Constants.Strings.Unspecified, "品川500あ1234", "足立300さ5678" }, form.searchCarComboBox.Items.Cast<string>().OrderBy(s => s));
            }
        }
    }
}
