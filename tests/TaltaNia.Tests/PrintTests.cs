/*
 * Drives the trip-record screen's print button end to end and checks the preview pages it builds.
 * The shared Night trip crosses midnight, so a 24-hour print gives one page per day, while the
 * minute modes print only the chosen day. Print resets the environment, loads the trip, answers
 * the mode dialog and takes the preview pages from a timer. Helpers then find text, lines and
 * triangle marks on a page by their millimetre positions, measured from the title at the top of
 * the body.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.C1Preview;
using Xunit;
using GraphMode = TaltaNia.GraphData.GraphMode;

namespace TaltaNia.Tests
{
    /// <summary>
    /// 運行記録画面の「印刷」：印刷モードを選び、印刷プレビューに運行のグラフを A4 横で作る
    /// </summary>
    public class PrintTests
    {
        /// <summary>
        /// 5/10 23:00 から 5/11 00:30:09.5 まで。72km/h は0.5秒で10m、108km/h は15m、36km/h は5m。
        /// 5/10：23:15:00 に最高 108km/h、23:20 から10分停車（停車終了 23:30:00）、計 60.0km。
        /// 5/11：00:00 から 72km/h で10分、36km/h で20分、計 24.0km。
        /// </summary>
        private static readonly HudfTrip Night = new HudfTrip
        {
            DriveNo = 1, Start = new DateTime(2024, 5, 10, 23, 0, 0), DriverCode = 123, Id = "AB12CD34", StartDistance = 5000,
            Speed = new[] { (0, 20), (720, 1780), (1080, 40), (720, 560), (0, 1200), (720, 4800), (360, 2400), (0, 20) },
            Engine = new[] { (1500, 10820) },
            DriverName = "山田太郎", CarName = "品川500あ1234", AreaName = "関東",
        };

        /// <summary>グラフ枠の左端（用紙左端から：余白10mm + 130mm）と幅</summary>
        private const double GraphX = 140, GraphWidth = 144;

        /// <summary>
        /// 運行を読み取って運行記録画面を開き、印刷ボタンを押す。印刷モード画面でモードと日付を選んで OK、
        /// 開いた印刷プレビューのページを取って閉じる。
        /// </summary>
        private static List<PreviewPage> Print(GraphMode mode, DateTime day)
        {
            TestEnv.Reset();
            // Reset points the settings at new empty folders, so this file is the only trip the
            // load below finds, and Single succeeds.
            File.WriteAllBytes(Path.Combine(ConfigData.Settings.Path.OnlineFolderPath, "T0001.hudf"), HudfBuilder.Hudf(Night));
            List<PreviewPage> pages = null;
            using (var dialogs = new DialogCloser())
            using (var form = new DriveDetailForm { DriveData = DriveData.LoadDigiTachoData("E:").Value.Single(), AllowDataModification = true })
            using (var timer = new Timer { Interval = 100 })
            {
                // The mode dialog can stay open for more than one 100 ms tick before the posted OK
                // click runs; this flag keeps later ticks from choosing the mode and date again.
                bool answered = false;
                timer.Tick += (sender, e) =>
                {
                    PrintModeForm modeForm = Application.OpenForms.OfType<PrintModeForm>().FirstOrDefault();
                    if (modeForm != null && !answered)
                    {
                        answered = true;
                        // Exactly one radio button has a Tag equal to the requested mode; Single
                        // throws if none or several do.
                        new[] { modeForm.mode24hRdoBox, modeForm.mode8hRdoBox, modeForm.mode12mRdoBox, modeForm.mode4mRdoBox }.Single(r => (GraphMode)r.Tag == mode).Checked = true;
                        modeForm.printDateCmbBox.SelectedItem = day.ToString("yyyy/MM/dd");
                        // The click is posted rather than run here, so the OK handler, and any
                        // preview it opens, runs from the message loop after this Tick handler has
                        // returned.
                        modeForm.BeginInvoke((Action)modeForm.okButton.PerformClick);
                    }
                    PrintPreviewForm preview = Application.OpenForms.OfType<PrintPreviewForm>().FirstOrDefault();
                    // Pages are taken once, from the first preview seen; closing it through a
                    // posted call lets the print click below return.
                    if (preview != null && pages == null)
                    {
                        pages = preview.printDocument.Pages.ToList();
                        preview.BeginInvoke((Action)preview.Close);
                    }
                };
                form.Show();
                timer.Start();
                // Pages is checked for null right after this click, so both tick branches must
                // have run while the click was still running; no message box may appear meanwhile.
                Ui.Click(form, "印刷(&P)");
                Assert.Empty(dialogs.Messages);
            }
            Assert.NotNull(pages);
            return pages;
        }

        /// <summary>本文（ヘッダーの下）の上端：先頭に置くタイトルの位置</summary>
        private static float Top(PreviewPage page)
        {
            // The title is the first text ending in the record-chart suffix; its Y is the origin
            // for every vertical offset used below.
            return page.Items.First(i => i.Text != null && i.Text.EndsWith("記録図表")).Bounds.Y;
        }

        /// <summary>本文の (x, y) mm に置いた文字（左余白10mm）</summary>
        private static string TextAt(PreviewPage page, double x, double y)
        {
            // Both coordinates must match within 0.01 mm; Single fails the test if no text, or
            // more than one, sits there.
            return page.Items.Single(i => i.Kind == PageItemKind.Text && Near(i.Bounds.X, 10 + x) && Near(i.Bounds.Y, Top(page) + y)).Text.Trim();
        }

        /// <summary>24時間のページの列（1列1分、0.1mm）</summary>
        private static int Column(PageItem line)
        {
            // One minute is 0.1 mm from GraphX, so X 278.0 gives (278.0 − 140) × 10 = 1380, the
            // 23:00 column; 1440 minutes fill the 144 mm width.
            return (int)Math.Round((line.Points[0].X - GraphX) * 10);
        }

        private static bool Near(double a, double b)
        {
            return Math.Abs(a - b) < 0.01;
        }

        /// <summary>
        /// Reads the colour through non-public fields of the preview page item, so it depends on
        /// those field names.
        /// </summary>
        private static Color ColorOf(PageItem item)
        {
            object line = typeof(PageItem).GetField("Line", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item);
            return (Color)line.GetType().GetField("Color", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(line);
        }

        /// <summary>
        /// データ線（速度・距離は暗赤、回転数は暗青の縦線）がそれぞれの枠（本文からの上端・下端）に収まることを確かめ、
        /// 速度のデータ線を返す
        /// </summary>
        private static PageItem[] AssertDataLinesInFrames(PreviewPage page)
        {
            float top = Top(page);
            // Only dark red and dark blue lines count as data lines; lines of any other colour are
            // not checked.
            PageItem[] lines = page.Items.Where(i => i.Kind == PageItemKind.Line && (ColorOf(i) == Color.DarkRed || ColorOf(i) == Color.DarkBlue)).ToArray();
            // 距離・回転数の最小の高さ（1目盛り = 0.34mm）の線は、上端の値でも上へ描くので枠から 0.34mm 出る
            var frames = new[] { (Color.DarkRed, 45.0, 135.0), (Color.DarkRed, 146.0 - 0.34, 163.0), (Color.DarkBlue, 166.0 - 0.34, 183.0) };
            // Each frame is (colour, top offset, bottom offset) in mm below the title; a line
            // belongs to a frame only when all its points lie inside it, with 0.01 mm slack, and
            // within the graph width.
            PageItem[][] inFrames = frames.Select(f => lines.Where(l => ColorOf(l) == f.Item1
                && l.Points.All(p => p.Y >= top + f.Item2 - 0.01 && p.Y <= top + f.Item3 + 0.01 && p.X >= GraphX && p.X <= GraphX + GraphWidth)).ToArray()).ToArray();
            // The frames do not overlap, so this equality means every data line lies in exactly
            // one frame.
            Assert.Equal(lines.Length, inFrames.Sum(f => f.Length));
            Assert.NotEmpty(inFrames[0]);
            Assert.All(inFrames, f => Assert.Equal(inFrames[0].Length, f.Length));      // 速度・距離・回転数は同じ列数
            // Every data line is vertical: its first two points share X.
            Assert.All(lines, l => Assert.Equal(l.Points[0].X, l.Points[1].X));
            return inFrames[0];
        }

        /// <summary>青い三角（最高速度は下向き、停車は上向き）の頂点のX座標</summary>
        private static float[] Marks(PreviewPage page, bool maxSpeed)
        {
            // A downward triangle has two points on its top edge (the minimum Y), an upward one
            // only one; the vertex is the point with the largest Y for the first and the smallest
            // Y for the second.
            return page.Items.Where(i => i.Kind == PageItemKind.Polygon)
                .Where(i => maxSpeed == (i.Points.Count(p => Near(p.Y, i.Points.Min(q => q.Y))) == 2))
                .Select(i => (maxSpeed ? i.Points.OrderBy(p => p.Y).Last() : i.Points.OrderBy(p => p.Y).First()).X).ToArray();
        }

        [Fact]
        public void TwentyFourHourPrintHasOnePagePerDayWithTheTripAndGraphs()
        {
            // Night starts 5/10 23:00 and ends after midnight, so choosing 5/10 in 24-hour mode
            // still yields pages for both days.
            List<PreviewPage> pages = Print(GraphMode.TwentyFourHour, new DateTime(2024, 5, 10));

            Assert.Equal(2, pages.Count);
            // Per-day drive time counts only moving samples: 5/10 has 890 + 20 + 280 + 1800
            // seconds = 49:50, and 5/11 has 10 + 20 minutes.
            foreach (var (page, no, date, distance, maxSpeed, driveTime) in new[] { (pages[0], 1, "2024/05/10", "60.0km", "108km/h", "00:49:50.0"), (pages[1], 2, "2024/05/11", "24.0km", "72km/h", "00:30:00.0") })
            {
                Assert.Equal(new SizeF(297, 210), new SizeF(page.Width, page.Height));
                string[] texts = page.Items.Where(i => i.Kind == PageItemKind.Text).Select(i => i.Text.Trim()).ToArray();
                Assert.Contains("24時間記録図表", texts);
                Assert.Contains("- " + no + " / 2 -", texts);
                Assert.Contains(texts, t => t.StartsWith("印刷日時:"));
                // 記録情報（運行全体）
                // 記録時間 1:30:10、走行時間はそこから停車10分と20秒を引いたもの、最大連続走行は停車後の1時間
                Assert.Equal(new[] { "2024/05/10 23:00:00.0", "2024/05/11 00:30:09.5", "01:30:10.0", "84.0km", "01:19:50.0", "01:00:00.0", "108km/h" },
                    new[] { 33, 38, 43, 48, 53, 58, 63 }.Select(y => TextAt(page, 46, y)));
                Assert.Contains("山田太郎", TextAt(page, 23, 75));
                Assert.Contains("品川500あ1234", TextAt(page, 23, 99));
                Assert.Equal("AB12CD34", TextAt(page, 23, 111));
                // その日の値
                Assert.Equal(new[] { date, distance, maxSpeed, driveTime }, new[] { 130, 178, 223, 266 }.Select(x => TextAt(page, x, 33)));
                // 時刻目盛り 0, 3, ..., 21, 時
                Assert.Equal(new[] { "0", "3", "6", "9", "12", "15", "18", "21", "時" }, Enumerable.Range(0, 9).Select(i => TextAt(page, 128 + 18 * i, 138.3)));
            }

            // 1列1分。5/10 は 23:00〜23:59 の60列、5/11 は 00:00〜00:30 の31列
            int[][] columns = pages.Select(p => AssertDataLinesInFrames(p).Select(Column).ToArray()).ToArray();
            // Only minutes with data get columns: 1380..1439 is 23:00–23:59 on 5/10, and 0..30 is
            // 00:00–00:30 on 5/11, the last holding the final stopped seconds.
            Assert.Equal(Enumerable.Range(1380, 60), columns[0]);
            Assert.Equal(Enumerable.Range(0, 31), columns[1]);

            // 5/10：108km/h に届くのは 23:15 の列だけで、最高速度マークもその列。停車マークは停車終了 23:30 の列
            // （速度 0.1km/h あたり 0.06mm。停車中の列は 0〜0.3km/h の最小の高さの線）
            float top = Top(pages[0]);
            PageItem[] speed = AssertDataLinesInFrames(pages[0]);
            // At 0.06 mm per 0.1 km/h, 108 km/h (1080) rises 64.8 mm above the 135 mm bottom, so
            // the top point is at top + 70.2; only column 1395 (23:15) reaches it.
            Assert.Equal(new[] { 1395 }, speed.Where(l => Near(l.Points.Min(p => p.Y), top + 135 - 0.06 * 1080)).Select(Column));
            // Lines whose top stays under the 1 km/h height (0.6 mm) are the stopped minutes; the
            // expected columns are 1401–1409, 23:21 through 23:29.
            Assert.Equal(Enumerable.Range(1401, 9), speed.Where(l => l.Points.Min(p => p.Y) > top + 135 - 0.06 * 10).Select(Column));
            // 1395 minutes at 0.1 mm put the maximum-speed vertex 139.5 mm right of GraphX; X
            // values are rounded to 0.01 mm before comparing.
            Assert.Equal(new[] { GraphX + 139.5 }, Marks(pages[0], true).Select(x => Math.Round(x, 2)));
            Assert.Contains("108km/h 23時15分0秒", pages[0].Items.Select(i => i.Text?.Trim()));
            // The stop mark is expected 0.2 mm left of column 1410, which is 23:30, the end of the
            // stop.
            Assert.Equal(new[] { GraphX + 141.0 - 0.2 }, Marks(pages[0], false).Select(x => Math.Round(x, 2)));
            // 5/11：最高速度は 00:00:00 の 72km/h、停車なし
            Assert.Equal(new[] { GraphX }, Marks(pages[1], true).Select(x => Math.Round(x, 2)));
            Assert.Contains("72km/h 0時0分0秒", pages[1].Items.Select(i => i.Text?.Trim()));
            Assert.Empty(Marks(pages[1], false));
        }

        /// <summary>
        /// Each row gives the mode, the chosen day, the expected first time on each page, and the
        /// page index and X of the single maximum-speed mark; in 4-minute mode 240 s span 144 mm,
        /// so 23:15:00 is 180 s into the 23:12 page and lands at GraphX + 108.
        /// </summary>
        [Theory]
        // 最高速度マーク：5/11 は 00:00:00（1ページ目の左端）、5/10 は 23:15:00（23:12 のページの 360/480 列）
        [InlineData(GraphMode.TwelveMinute, "2024/05/11", "00:00,00:12,00:24", 0, GraphX)]
        [InlineData(GraphMode.FourMinute, "2024/05/10", "23:00,23:04,23:08,23:12,23:16,23:20,23:24,23:28,23:32,23:36,23:40,23:44,23:48,23:52,23:56", 3, GraphX + 108)]
        public void MinuteModesPrintOnlyTheChosenDay(GraphMode mode, string day, string pageStarts, int markPage, double markX)
        {
            // Only the chosen day is printed: the 12-minute pages for 5/11 cover 00:00 to 00:30 in
            // three pages, and the 4-minute pages for 5/10 cover 23:00–23:59 in fifteen.
            List<PreviewPage> pages = Print(mode, DateTime.Parse(day));

            string[] starts = pageStarts.Split(',');
            Assert.Equal(starts, pages.Select(p => TextAt(p, 126, 138.3)));        // 時刻目盛りの先頭
            for (int i = 0; i < pages.Count; i++)
            {
                // The mode's integer value is the minute count shown in the title, 12 or 4 here.
                Assert.Contains((int)mode + "分間記録図表", pages[i].Items.Select(t => t.Text));
                Assert.Equal(day, TextAt(pages[i], 130, 33));
                Assert.Contains("- " + (i + 1) + " / " + pages.Count + " -", pages[i].Items.Select(t => t.Text));
                AssertDataLinesInFrames(pages[i]);
            }
            // Collects (page index, rounded X) for every maximum-speed mark across all pages;
            // exactly one is expected.
            Assert.Equal(new[] { (markPage, markX) }, pages.SelectMany((p, i) => Marks(p, true).Select(x => (i, Math.Round((double)x, 2)))));
        }
    }
}
