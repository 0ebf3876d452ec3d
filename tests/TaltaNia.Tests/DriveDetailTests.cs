/*
 * Tests the drive detail form and the counting helpers behind it on synthetic trips. Open writes
 * one trip as a .hudf into the online folder, loads it through DriveData, shows it with data
 * modification allowed and fails if any dialog appeared. The tests then read the form's private
 * fields and chart series through reflection. The first two tests change the driver and save, once
 * successfully and once against an existing file of the new name. The third calls DigiTachoUtils
 * directly on hand-built half-second samples, and the last switches between the 24-hour, 8-hour
 * and 12-minute views and checks that the guide line keeps its time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1Chart;
using Xunit;

namespace TaltaNia.Tests
{
    /// <summary>
    /// 運行記録画面（DriveDetailForm）：グラフ表示と、運転者の修正
    /// </summary>
    public class DriveDetailTests
    {
        /// <summary>
        /// These flags reach both the form's private instance fields and the non-public Values
        /// property of ChartDataArray.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// 2024/05/10 08:00:00 から：10秒停車、72km/h で150秒（3km）、10分停車、36km/h で100秒（1km）、10秒停車
        /// </summary>
        private static HudfTrip Trip() => new HudfTrip
        {
            DriveNo = 1, Start = new DateTime(2024, 5, 10, 8, 0, 0), DriverCode = 123, Id = "AB12CD34", StartDistance = 5000,
            Speed = new[] { (0, 20), (720, 300), (0, 1200), (360, 200), (0, 20) },
            Engine = new[] { (800, 1740) },
            DriverName = "山田太郎", CarName = "品川500あ1234", AreaName = "関東",
        };

        /// <summary>.hudf を読み取り、その運行を管理者モードの運行記録画面で開く（メインメニューの表示ボタンと同じ）</summary>
        private static DriveDetailForm Open(DialogCloser dialogs)
        {
            // Open resets the environment itself, so every test that calls it starts from the same
            // folders and settings.
            TestEnv.Reset();
            NoiseDisposeSettingData.settingData = new NoiseDisposeSettingData();
            // The drive "E:" is passed to the load, but the trip is taken from the .hudf just
            // written to the online folder; Single then requires that exactly one trip was read.
            File.WriteAllBytes(Path.Combine(ConfigData.Settings.Path.OnlineFolderPath, "T0001.hudf"), HudfBuilder.Hudf(Trip()));
            DriveData d = DriveData.LoadDigiTachoData("E:").Value.Single();
            var form = new DriveDetailForm { DriveData = d, AllowDataModification = true };
            form.Show();
            Application.DoEvents();
            // No message may appear while the trip loads and the form is shown.
            Assert.Empty(dialogs.Messages);
            return form;
        }

        private static T Field<T>(DriveDetailForm form, string name)
        {
            // GetField returns null for a misspelt name, so a wrong name fails here with
            // NullReferenceException rather than with a clear assert.
            return (T)typeof(DriveDetailForm).GetField(name, Private).GetValue(form);
        }

        private static string Text(DriveDetailForm form, string name) => Field<Control>(form, name).Text;

        /// <summary>系列の X・Y の値（"x,x:y,y"）</summary>
        private static string[] Series(DriveDetailForm form, string chart)
        {
            // Values is not public, so it is read through reflection to get each series' raw X and
            // Y arrays.
            PropertyInfo values = typeof(ChartDataArray).GetProperty("Values", Private);
            // Each series becomes "x…:y…". For example, "160,160:0,720" is a vertical bar in
            // column 160 from 0 to 720, that is 0 to 72 km/h.
            return Field<C1Chart>(form, chart).ChartGroups.Group0.ChartData.SeriesList
                .Select(s => string.Join(",", (double[])values.GetValue(s.X)) + ":" + string.Join(",", (double[])values.GetValue(s.Y))).ToArray();
        }

        [Fact]
        public void ATripShowsItsTotalsAndGraphsAndADriverChangeRenamesItsFiles()
        {
            // The trip has 20 + 300 + 1200 + 200 + 20 = 1740 samples. Its end is (1740 − 1) / 2 =
            // 869.5 s after 08:00, which is 08:14:29.5, and its record time is 870 s. The driving
            // is 150 s + 100 s = 00:04:10, of which the longest run is 150 s, and the distance is
            // 300 + 100 = 400, which is 4.0 km.
            using (var dialogs = new DialogCloser())
            using (DriveDetailForm form = Open(dialogs))
            {
                // 運行全体（記録時間は1740サンプル分）と、その日（1日だけ）の集計
                Assert.Equal(new[] { "AB12CD34", "2024/05/10 08:00:00.0", "2024/05/10 08:14:29.5", "00:14:30.0", "4.0km", "00:04:10.0", "72km/h", "00:02:30.0" },
                    new[] { "digiIdLabel", "recStartLabel", "recEndLabel", "recTimeLabel", "driveDistanceLabel", "driveTimeLabel", "maxSpeedLabel", "maxDriveTimeLabel" }.Select(n => Text(form, n)));
                // The one-day labels drop the fractions: 400 becomes 4km, and 4 min 10 s becomes
                // 0:04.
                Assert.Equal(new[] { "2024/05/10", "4km", "72km/h", "0:04" },
                    new[] { "oneDayDriveDateLabel", "oneDayDriveDistanceLabel", "oneDayMaxSpeedLabel", "oneDayDriveTimeLabel" }.Select(n => Text(form, n)));

                // 24時間表示：1列180秒（08:00 は列160）、列ごとの最低～最高速度（停車の列は高さ6）、速度ガイド60km/h、ガイド線は中央
                Assert.Equal(new[] { "160,160:0,720", "161,161:0,6", "162,162:0,6", "163,163:0,6", "164,164:0,360", "0,480:600,600", "240,240:0,1500" },
                    Series(form, "speedGraphL"));
                // Only the number of distance series is checked, not their values.
                Assert.Equal(6, Series(form, "distGraphL").Length);
                // Of the engine series, only the first and the sixth (the guide line) are
                // compared.
                Assert.Equal(new[] { "160,160:8,9", "240,240:0,1500" }, Series(form, "revoGraphL").Where((s, i) => i == 0 || i == 5));
                // 最高速度は 08:00:10 の列160、10分停車の終わり 08:12:40 は列164
                Assert.Equal(new object[] { true, 160, 720, true }, new object[] { Field<bool>(form, "isEnabledMaxSpeedMark"), Field<int>(form, "mxSpeedIndexX"), Field<int>(form, "maxSpeedIndexY"), Field<bool>(form, "isEnabledStopMark") });
                // The 10-minute stop runs from 08:02:40 (10 s + 150 s) to 08:12:40, which is 29560
                // s into the day; 29560 / 180 = 164.2, so the mark falls in column 164. For the
                // marks above, 08:00 is 28800 / 180 = column 160, which also holds the 720
                // maximum.
                Assert.Equal(new[] { new System.Drawing.Point(164, 0) }, Field<System.Collections.Generic.List<System.Drawing.Point>>(form, "stopPositionList"));

                // 運転者を、乗務員マスタの2人目に変更画面で変えて保存する
                CrewData.Add(new CrewData { Code = 456, Name = "佐藤花子" });
                // The old path is kept so the test can check afterwards that both of its files are
                // gone.
                string oldPath = form.DriveData.SavePath;
                // PerformClick on driverButton returns only after the change form has closed, so
                // the choice is made from this timer, whose ticks keep running while that form is
                // open.
                using (var timer = new Timer { Interval = 100 })
                {
                    timer.Tick += (sender, e) =>
                    {
                        ChangeForm change = Application.OpenForms.OfType<ChangeForm>().FirstOrDefault(f => f.Visible);
                        if (change != null)
                        {
                            // The timer is stopped first so that a later tick cannot queue a
                            // second selection and click.
                            timer.Stop();
                            // BeginInvoke posts the selection and the OK click to the change form,
                            // so they run after the tick handler has returned.
                            change.BeginInvoke((Action)(() =>
                            {
                                change.selectListView.Items.Cast<ListViewItem>().Single(i => ((CrewData)i.Tag).Code == 456).Selected = true;
                                change.okButton.PerformClick();
                            }));
                        }
                    };
                    timer.Start();
                    Field<Button>(form, "driverButton").PerformClick();
                }
                Button save = Field<Button>(form, "saveButton");
                // After the driver change, Save is enabled; after a successful save, it is
                // disabled again.
                Assert.True(save.Enabled);
                save.PerformClick();
                Assert.False(save.Enabled);
                form.Close();
                Assert.Empty(dialogs.Messages);

                // ファイル名の2番目は運転者コード（16進10桁）、.aif に新しい運転者
                Assert.Equal("00000001C8", Path.GetFileName(form.DriveData.SavePath).Split('_')[1]);
                // 456 is 0x1C8, so the renamed files carry 00000001C8 as their second name part,
                // and neither old file may remain.
                Assert.False(File.Exists(oldPath + ".aif") || File.Exists(oldPath + ".sdd"));
                // A search for driver 456 over the trip's day must find exactly the renamed trip.
                DriveData saved = DriveData.SearchDriveData(new SearchCondition { DriverCode = 456, BeginTimestamp = new DateTime(2024, 5, 10), EndTimestamp = new DateTime(2024, 5, 11) }).Value.Single();
                Assert.Equal(form.DriveData.SavePath, saved.SavePath);
                Assert.True(File.Exists(saved.SavePath + ".sdd"));
                // Changing the driver must leave the trip's totals of 720 and 400 as they were.
                Assert.Equal(new object[] { 456, "佐藤花子", 720, 400 }, new object[] { saved.OptionData.DriverCode, saved.OptionData.DriverName, saved.OptionData.MaxSpeed, saved.OptionData.DriveDistance });
            }
        }

        [Fact]
        public void AFailedSaveKeepsSaveEnabledStopsThePrintAndKeepsTheFormOpen()
        {
            using (var dialogs = new DialogCloser())
            using (DriveDetailForm form = Open(dialogs))
            {
                // 運転者を変えると、変更後の名前のファイルがすでにあるので保存できない（1025）
                Field<Button>(form, "driverButton").Tag = new CrewData { Code = 456, Name = "佐藤花子" };
                // The driver is set on the button's Tag and Text directly, without going through
                // the change form.
                Field<Button>(form, "driverButton").Text = "佐藤花子";
                string[] name = Path.GetFileName(form.DriveData.SavePath).Split('_');
                name[1] = "00000001C8";
                // An empty .aif under the name the rename would produce makes the save fail with
                // 1025.
                File.WriteAllText(Path.Combine(Path.GetDirectoryName(form.DriveData.SavePath), string.Join("_", name) + ".aif"), string.Empty);

                // 印刷：保存の確認で OK、保存に失敗すれば印刷の設定画面を開かない
                bool printOpened = false;
                using (var timer = new Timer { Interval = 100 })
                {
                    // If the print settings form opens at all, the tick records it and closes it,
                    // so a wrong outcome cannot hang the test.
                    timer.Tick += (sender, e) => Application.OpenForms.OfType<PrintModeForm>().ToList().ForEach(f => { printOpened = true; f.Close(); });
                    timer.Start();
                    Field<Button>(form, "printButton").PerformClick();
                }
                Assert.False(printOpened);
                // Save stays enabled because nothing was saved.
                Assert.True(Field<Button>(form, "saveButton").Enabled);

                // 閉じる：保存の確認ではい、保存に失敗すれば開いたまま
                form.Close();
                // After the failed save, Close leaves the form open.
                Assert.True(form.Visible);
                // Two 1025 messages: one from the save before printing and one from the save on
                // closing.
                Assert.Equal(2, dialogs.Messages.Count(m => m.Contains("メッセージコード:1025-")));
            }
        }

        /// <summary>
        /// 2024/05/10 の計測データ（08:00:00 から0.5秒毎、未記録は 0xFFFF）：
        /// 停車4、600が10、停車1200（10分）、800・未記録2・900・800が2、停車1199、300が4、停車1300（記録終了まで）。
        /// 距離（10m単位）は速度/100 ずつ増え、日の終わりまで最後の値（105）が続く。
        /// </summary>
        [Fact]
        public void DistanceTopSpeedDriveTimeAndStopsAreCountedFromHalfSecondSamples()
        {
            // This test builds its own MeasurementDataInfo and does not open the form.
            TestEnv.Reset();
            DateTime day = new DateTime(2024, 5, 10), at8 = day.AddHours(8);
            var data = new MeasurementDataInfo { StartPreset = day, StartTime = at8 };
            // Two samples per second, so 08:00:00 is sample 8 × 3600 × 2 = 57600.
            int index = 8 * 3600 * 2;
            uint distance = 0;
            // The counts add up to 3723 samples, at offsets 0 to 3722 from 08:00; the last one, at
            // 3722 / 2 = 1861 s, is the EndTime set below.
            foreach (var (speed, count) in new[] { (0, 4), (600, 10), (0, 1200), (800, 1), (0xFFFF, 2), (900, 1), (800, 2), (0, 1199), (300, 4), (0, 1300) })
            {
                for (int i = 0; i < count; i++, index++)
                {
                    // Unrecorded samples leave the distance as it is. The total is 6 × 10 + 8 + 9
                    // + 8 × 2 + 3 × 4 = 105.
                    distance += speed == 0xFFFF ? 0u : (uint)speed / 100;
                    data.DataList[index].Speed = (ushort)speed;
                    data.DataList[index].Distance = distance;
                }
            }
            data.EndTime = at8.AddSeconds(1861);   // 最後のサンプル（08:00:00 から3722番目）
            // 172800 is 24 × 3600 × 2, the number of samples in a day.
            for (; index < 172800; index++)
            {
                data.DataList[index].Distance = distance;
            }
            DateTime endOfDay = day.AddDays(1).AddSeconds(-1);

            // 距離：両端のサンプルを含む（08:00:03～08:00:05.5 は600の6サンプル）
            Assert.Equal(105, DigiTachoUtils.GetDriveDistance(data, day, endOfDay));
            // 08:00:03 is offset 6 and 08:00:05.5 is offset 11. Both ends count, so offsets 6 to
            // 11 give six samples at 600, each adding 6: 36.
            Assert.Equal(36, DigiTachoUtils.GetDriveDistance(data, at8.AddSeconds(3), at8.AddSeconds(5.5)));
            // 最高速度：未記録を除き、最初に達したサンプル。範囲に記録がなければ0で開始時刻
            MaxSpeedInfo top = DigiTachoUtils.GetMaxSpeed(data, day, endOfDay), first = DigiTachoUtils.GetMaxSpeed(data, day, at8.AddMinutes(5)), none = DigiTachoUtils.GetMaxSpeed(data, day, at8.AddSeconds(-1));
            // The 900 is at offset 10 + 4 + 1200 + 1 + 2 = 1217, which is 608.5 s. Within the
            // first five minutes, the first 600 is at offset 4, which is 2 s. A range that ends
            // before 08:00 gives 0 at its start, the start of the day.
            Assert.Equal(new object[] { 900, at8.AddSeconds(608.5), 600, at8.AddSeconds(2), 0, day },
                new object[] { top.Speed, top.Time, first.Speed, first.Time, none.Speed, none.Time });
            // 走行時間：速度が0でも未記録でもないサンプル 10 + 4 + 4
            Assert.Equal(TimeSpan.FromSeconds(9), DigiTachoUtils.GetDriveTimeSpan(data, day, endOfDay));
            // 表示は1/10秒に丸め、0.95秒以上は秒に繰り上がる
            Assert.Equal(new[] { "00:00:09.0", "00:01:00.0" }, new[] { 9.04, 59.95 }.Select(s => CommonLib.TimespanToString(TimeSpan.FromSeconds(s))));

            // 停車：10分ちょうどは停車、1199サンプルは停車でない、記録終了まで続く停車は最後のサンプルの次で終わる
            var stops = new System.Collections.Generic.List<DateTime>();
            ReturnValue<StopTimeInfo> stop;
            // Each stop's end becomes the start of the next search, and the loop ends at the first
            // result that is not None.
            for (DateTime from = at8; (stop = DigiTachoUtils.GetStopTime(data, from)).ReturnCode == ErrorCode.None; from = stop.Value.EndTimestamp)
            {
                stops.Add(stop.Value.EndTimestamp);
            }
            // The stop of 1200 samples covers offsets 14 to 1213 and ends at offset 1214, which is
            // 607 s. The stop of 1199 samples (599.5 s) is too short to count. The last stop runs
            // to offset 3722 and ends one sample later, at 1861.5 s. The first stop, of four
            // samples, is too short as well.
            Assert.Equal(new[] { at8.AddSeconds(607), at8.AddSeconds(1861.5) }, stops);
            Assert.Equal(ErrorCode.NotFoundData, stop.ReturnCode);
        }

        [Fact]
        public void SwitchingTheViewKeepsTheGuideLineAtTheSameTime()
        {
            using (var dialogs = new DialogCloser())
            using (DriveDetailForm form = Open(dialogs))
            {
                // 24時間表示で列160（08:00～08:02:59.5）にガイド線を置く
                Field<ScrollBar>(form, "guideLineScrollBar").Value = 160;
                string[] labels = { "lblGuideTimeMin", "lblGuideTimeMax", "lblGuideSpeedMin", "lblGuideSpeedMax" };
                // Column 160 covers 08:00:00 to 08:02:59.5, so its speeds range from the first
                // stop to the 72 km/h run.
                Assert.Equal(new[] { "08:00", "08:02", "0km/h", "72km/h" }, labels.Select(n => Text(form, n)));

                // 8時間表示：4時からの窓の 240px（4h + 240分）、12分表示：474分からの窓の 240px（474分 + 360秒）
                foreach (var (view, scroll, guide, expected) in new[]
                {
                    ("timeSelect8hRdoBox", 4, 240, new[] { "08:00", "", "0km/h", "72km/h" }),
                    ("timeSelect12mRdoBox", 474, 240, new[] { "08:00:00.0", "08:00:01.0", "0km/h", "0km/h" }),
                })
                {
                    // Checking the radio button switches the view, and DoEvents runs the updates
                    // that follow, before the values are read.
                    Field<RadioButton>(form, view).Checked = true;
                    Application.DoEvents();
                    Assert.Equal(new[] { scroll, guide }, new[] { Field<ScrollBar>(form, "graphScrollBar").Value, Field<ScrollBar>(form, "guideLineScrollBar").Value });
                    Assert.Equal(expected, labels.Select(n => Text(form, n)));
                    // The guide line is the last speed series, a bar from 0 to 1500 in the guide
                    // column.
                    Assert.Equal(guide + "," + guide + ":0,1500", Series(form, "speedGraphL").Last());
                }
                // Switching views must show no message.
                Assert.Empty(dialogs.Messages);
            }
        }
    }
}
