/*
 * Tests DriveData's card operations and the main menu against a disk image used as the SD card.
 * Each test instance creates its own image, sized to reach the end of the test area past the
 * management info, and sets the startup mode under which the card is read; Dispose restores the
 * mode and deletes the image. RecordTrips initializes the image for driver 123 and then writes
 * HudfBuilder speed and engine dumps straight into the file area, as the tachograph would.
 * ReadCard reads raw bytes back for byte-level checks. Press clicks a main-menu button with a path
 * in the drive box and returns the last message code shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace TaltaNia.Tests
{
    /// <summary>
    /// デジタコカード（SDカード）の初期化・時刻設定・読み取りと、メインメニューのカード確認
    /// カードは疎なイメージファイル（OfflineMicroのカードレイアウトの大きさ）で代用する。
    /// </summary>
    public class CardTests : IDisposable
    {
        /// <summary>ファイル領域の先頭（管理情報の直後）</summary>
        private const long FileArea = BaseMicro.ManageInfoAddr + BaseMicro.ManageInfoSize;

        /// <summary>
        /// The GUID makes the path unique, and xUnit builds a new instance for every test, so no
        /// two tests share an image.
        /// </summary>
        private readonly string card = Path.Combine(Path.GetTempPath(), "taltania-card-" + Guid.NewGuid().ToString("N") + ".img");

        public CardTests()
        {
            TestEnv.Reset();
            NoiseDisposeSettingData.settingData = new NoiseDisposeSettingData();
            // オンラインフォルダが空のとき、カードから読むのはGETアドミンで起動した場合のみ
            Program.StartUpMode = Program.StartUpModeType.NORMAL_MODE_GET_ADMIN;
            // CreateNew throws if the file already exists. The length is FileArea + TestTstAddrEnd
            // + 1 because TestTstAddrEnd is the last byte offset inside the file area, and the + 1
            // turns that inclusive end address into a length.
            using (FileStream fs = new FileStream(card, FileMode.CreateNew))
            {
                fs.SetLength(FileArea + BaseMicro.TestTstAddrEnd + 1);
            }
        }

        public void Dispose()
        {
            // StartUpMode is static, so it is put back here to keep the GET admin mode from
            // leaking into other test classes.
            Program.StartUpMode = Program.StartUpModeType.NORMAL_MODE;
            File.Delete(card);
        }

        /// <summary>72km/h で3km、36km/h で1km：計400（10m単位）、最高720（0.1km/h）</summary>
        private static HudfTrip Trip1() => new HudfTrip
        {
            DriveNo = 1, Start = new DateTime(2024, 5, 10, 8, 0, 0), DriverCode = 123, Serial = 7, StartDistance = 5000,
            Speed = new[] { (0, 20), (720, 300), (360, 200), (0, 20) },
            Engine = new[] { (800, 20), (1500, 500), (800, 20) },
        };

        /// <summary>36km/h で2km：計200、最高360</summary>
        private static HudfTrip Trip2() => new HudfTrip
        {
            DriveNo = 2, Start = new DateTime(2024, 5, 10, 13, 0, 0), DriverCode = 123, Serial = 8, StartDistance = 9000,
            Speed = new[] { (0, 10), (360, 400), (0, 10) },
            Engine = new[] { (700, 420) },
        };

        /// <summary>
        /// The image is reopened on every call so the read sees what DriveData has written since.
        /// The assert fails when the image ends before address + count.
        /// </summary>
        private byte[] ReadCard(long address, int count)
        {
            using (FileStream fs = new FileStream(card, FileMode.Open, FileAccess.Read))
            {
                byte[] buf = new byte[count];
                fs.Seek(address, SeekOrigin.Begin);
                Assert.Equal(count, fs.Read(buf, 0, count));
                return buf;
            }
        }

        /// <summary>運転者123で初期化したカードに、デジタコが運行（既定では2運行）を記録した状態にする</summary>
        private void RecordTrips(params HudfTrip[] trips)
        {
            // With no arguments, params gives an empty array, and the two default trips are
            // recorded instead.
            trips = trips.Length > 0 ? trips : new[] { Trip1(), Trip2() };
            // The trips are written after initialization, byte for byte into the image, and not
            // through DriveData.
            Assert.Equal(ErrorCode.None, DriveData.InitializeCard(card, 123).ReturnCode);
            using (FileStream fs = new FileStream(card, FileMode.Open, FileAccess.Write))
            {
                // SelectMany lays each trip's dump after the previous one, so the trips sit back
                // to back in the speed area and, in the same order, in the engine area. Both
                // offsets are relative to FileArea.
                byte[] speed = trips.SelectMany(HudfBuilder.SpeedDump).ToArray();
                byte[] engine = trips.SelectMany(HudfBuilder.EngineDump).ToArray();
                fs.Seek(FileArea + BaseMicro.SpeedAddrStart, SeekOrigin.Begin);
                fs.Write(speed, 0, speed.Length);
                fs.Seek(FileArea + BaseMicro.EngineAddrStart, SeekOrigin.Begin);
                fs.Write(engine, 0, engine.Length);
            }
        }

        [Fact]
        public void InitializedCardGivesBackItsDriverCode()
        {
            // An image that has never been initialized gives NotMatching. The time-setting test
            // below expects NotFoundData instead once DATE_CFG has been written.
            Assert.Equal(ErrorCode.NotMatching, DriveData.GetDriverCode(card).ReturnCode);

            Assert.Equal(ErrorCode.None, DriveData.InitializeCard(card, 123).ReturnCode);

            ReturnValue<int> code = DriveData.GetDriverCode(card);
            Assert.Equal((ErrorCode.None, 123), (code.ReturnCode, code.Value));
            // An initialized image also counts as an inserted card.
            Assert.Equal(ErrorCode.None, DriveData.CheckCardInsertion(card).ReturnCode);
        }

        [Fact]
        public void TimeSettingWritesTheClockToDateCfg()
        {
            // The clock is stored as whole C-time seconds, so the time has no fraction; otherwise
            // the round trip below could not compare equal.
            DateTime now = new DateTime(2024, 5, 10, 8, 30, 15);

            Assert.Equal(ErrorCode.None, DriveData.CreateTimeSetting(card, now).ReturnCode);

            // DATE_CFG：C時間4バイト（ビッグエンディアン）、残りは0xFF
            byte[] dateCfg = ReadCard(FileArea + BaseMicro.DateCfgAddrStart, BaseMicro.DateCfgSize);
            // The four bytes are joined most significant first and converted back, so the assert
            // checks the whole round trip of the time.
            Assert.Equal(now, CommonLib.ToDateTime((uint)(dateCfg[0] << 24 | dateCfg[1] << 16 | dateCfg[2] << 8 | dateCfg[3])));
            // Because the expected tail has four bytes, this also pins DATE_CFG to eight bytes.
            Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }, dateCfg.Skip(4));
            // 白紙の媒体は運転者未設定のデジタコカードになる
            Assert.Equal(ErrorCode.NotFoundData, DriveData.GetDriverCode(card).ReturnCode);
        }

        [Fact]
        public void RecordedTripsAreReadSavedAndErasedFromTheCard()
        {
            RecordTrips();
            // The management info is read at its absolute address, not relative to FileArea, and
            // before loading, because each .sdd is expected to contain it as it was on the card.
            byte[] manage = ReadCard(BaseMicro.ManageInfoAddr, (int)BaseMicro.ManageInfoSize);

            ReturnValue<List<DriveData>> ret = DriveData.LoadDigiTachoData(card);

            Assert.Equal(ErrorCode.None, ret.ReturnCode);
            Assert.Equal(2, ret.Value.Count);
            // Expected totals in 10 m units and 0.1 km/h. Trip1 drives 300 samples at 720 (150 s
            // at 72 km/h = 300) and 200 at 360 (100 s at 36 km/h = 100), giving 400 with a maximum
            // of 720. Trip2 drives 400 samples at 360, giving 200 with a maximum of 360.
            foreach (var (trip, distance, maxSpeed) in new[] { (Trip1(), 400, 720), (Trip2(), 200, 360) })
            {
                // Each trip is looked up by its number, so the order of the returned list does not
                // matter.
                DriveData d = ret.Value.Single(v => v.OptionData.DriveNo == trip.DriveNo);
                OptionData o = d.OptionData;
                Assert.Equal(DigiTachoType.OfflineMicro, o.DigiTachoType);
                Assert.Equal(trip.Start, o.RecStartTimestamp);
                // Samples are half a second apart, and the stop time is that of the last sample.
                // Trip1 has 20 + 300 + 200 + 20 = 540 samples, so it stops 539 / 2 = 269.5 s after
                // its start.
                Assert.Equal(trip.Start.AddSeconds((trip.Speed.Sum(s => s.Count) - 1) / 2.0), o.RecStopTimestamp);
                // The driver code comes from the initialization, not from the trip.
                Assert.Equal(new[] { 123, (int)trip.StartDistance, distance, maxSpeed }, new[] { o.DriverCode, o.RecStartDistance, o.DriveDistance, o.MaxSpeed });
                Assert.True(File.Exists(d.SavePath + ".aif"));
                // .sdd：ヘッダ48、ファイル情報48、カードの管理情報、この運行の速度とエンジンの生データ
                Assert.Equal(manage.Concat(HudfBuilder.SpeedDump(trip)).Concat(HudfBuilder.EngineDump(trip)), File.ReadAllBytes(d.SavePath + ".sdd").Skip(96));
            }

            // 読み取った運行はカードから消去され、運転者の設定は残る
            Assert.Equal(ErrorCode.NotFoundData, DriveData.LoadDigiTachoData(card).ReturnCode);
            // Value is read without checking ReturnCode; the expected 123 shows that the driver
            // setting survived the erase.
            Assert.Equal(123, DriveData.GetDriverCode(card).Value);
        }

        [Fact]
        public void ATripRecordedTwiceOnTheCardIsReadOnce()
        {
            // 運行番号・運転者・ID・開始が同じ運行が離れて2回：2回目は1回目と同じファイルになるので読まない
            RecordTrips(Trip1(), Trip2(), Trip1());

            // Trip1 appears twice in the dumps, once before and once after Trip2.
            ReturnValue<List<DriveData>> ret = DriveData.LoadDigiTachoData(card);

            Assert.Equal(ErrorCode.None, ret.ReturnCode);
            // The numbers are sorted before comparing, so only the set of trips read is checked,
            // not their order.
            Assert.Equal(new[] { 1, 2 }, ret.Value.Select(d => d.OptionData.DriveNo).OrderBy(n => n));
            // Four files are one .aif and one .sdd for each of the two distinct trips, so the
            // repeated Trip1 produced no extra files.
            Assert.Equal(4, Directory.GetFiles(ConfigData.Settings.Path.RecDataFolderFullPath, "*", SearchOption.AllDirectories).Length);
        }

        /// <summary>
        /// ドライブ欄にパスを入力してボタンを押し、最後に表示されたメッセージのIDを返す。
        /// 確認（はい/いいえ）には先頭のボタン（Mono では "Yes"）で答える。
        /// </summary>
        private static string Press(MainMenuForm form, string drive, string button)
        {
            using (DialogCloser dialogs = new DialogCloser())
            {
                form.driveComboBox.Text = drive;
                // Single throws if no button, or more than one, carries that text.
                form.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
                // DoEvents runs the messages still queued after the click, so dialogs shown from
                // them are collected before the block ends.
                Application.DoEvents();
                // Each dialog text gives the digits between "メッセージコード:" and "-", for example
                // "1044"; a text without them gives an empty string. The last one is returned, and
                // null means no dialog was shown.
                return dialogs.Messages.Select(m => Regex.Match(m, "メッセージコード:(\\d+)-").Groups[1].Value).LastOrDefault();
            }
        }

        [Fact]
        public void MainMenuRefusesAMissingOrForeignCard()
        {
            CrewData.Add(new CrewData { Code = 123, Name = "山田" });
            using (MainMenuForm form = new MainMenuForm())
            {
                form.Show();
                // All three card buttons are checked twice: with an empty drive box (1044) and
                // with a path that does not exist (1002).
                foreach (string button in new[] { "データ読み取り", "時刻設定カード作成", "カード初期化" })
                {
                    Assert.Equal("1044", Press(form, "", button));
                    Assert.Equal("1002", Press(form, card + ".none", button));
                }
                // The image exists but was never initialized, which gives 1003 for reading.
                Assert.Equal("1003", Press(form, card, "データ読み取り"));
            }
        }

        [Fact]
        public void MainMenuRefusesToOverwriteACardWithUnreadTrips()
        {
            // The crew master holds 456, while the card belongs to driver 123.
            CrewData.Add(new CrewData { Code = 456, Name = "佐藤" });
            RecordTrips();
            // The snapshot covers the management info and the first 0x1000 bytes of the file area;
            // comparing it after both refusals shows that neither button wrote to the card.
            byte[] before = ReadCard(0, (int)(FileArea + 0x1000));

            using (MainMenuForm form = new MainMenuForm())
            {
                form.Show();
                Assert.Equal("1031", Press(form, card, "時刻設定カード作成"));
                Assert.Equal("1035", Press(form, card, "カード初期化"));
            }
            Assert.Equal(before, ReadCard(0, (int)(FileArea + 0x1000)));
        }
    }
}
