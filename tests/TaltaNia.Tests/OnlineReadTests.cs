/*
 * Writes .hudf files built by HudfBuilder into the online folder, reads them with
 * DriveData.LoadDigiTachoData, and checks the results. These include the .aif and .sdd pairs saved
 * per trip, the names registered in the crew and car masters, and the input file being removed or
 * renamed. Other cases read saved data back through OnlineMicro, GraphData and the header structs,
 * or vary the noise setting. The constructor and Dispose reset the static NoiseDisposeSettingData
 * around each test, because xUnit builds a new instance per test and that setting is shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace TaltaNia.Tests
{
    /// <summary>
    /// オンラインフォルダの .hudf からの運行データ読み取り（メインメニューの「データ読み取り」）
    /// </summary>
    public class OnlineReadTests : IDisposable
    {
        private readonly string online;

        public OnlineReadTests()
        {
            TestEnv.Reset();
            online = ConfigData.Settings.Path.OnlineFolderPath;
            NoiseDisposeSettingData.settingData = new NoiseDisposeSettingData();
        }

        public void Dispose()
        {
            NoiseDisposeSettingData.settingData = new NoiseDisposeSettingData();
        }

        /// <summary>72km/h で3km、36km/h で1km：計400（10m単位）、最高720（0.1km/h）</summary>
        private static HudfTrip Trip1() => new HudfTrip
        {
            DriveNo = 1, Start = new DateTime(2024, 5, 10, 8, 0, 0), DriverCode = 123, Id = "AB12CD34", Serial = 7, StartDistance = 5000,
            Speed = new[] { (0, 20), (720, 300), (360, 200), (0, 20) },
            Engine = new[] { (800, 20), (1500, 500), (800, 20) },
            DriverName = "山田太郎", CarName = "品川500あ1234", AreaName = "関東",
        };

        /// <summary>36km/h で2km：計200、最高360</summary>
        private static HudfTrip Trip2() => new HudfTrip
        {
            DriveNo = 2, Start = new DateTime(2024, 5, 10, 13, 0, 0), DriverCode = 456, Id = "XY98ZW76", Serial = 8, StartDistance = 9000,
            Speed = new[] { (0, 10), (360, 400), (0, 10) },
            Engine = new[] { (700, 420) },
            DriverName = "佐藤,花子", CarName = "足立300さ5678", AreaName = "東北",
        };

        /// <summary>
        /// Writes the trips as the single file T0001.hudf and fails the test if any dialog is shown
        /// during the read.
        /// </summary>
        private ReturnValue<List<DriveData>> Read(params HudfTrip[] trips)
        {
            File.WriteAllBytes(Path.Combine(online, "T0001.hudf"), HudfBuilder.Hudf(trips));
            using (var dialogs = new DialogCloser())
            {
                ReturnValue<List<DriveData>> ret = DriveData.LoadDigiTachoData("E:");
                Assert.Empty(dialogs.Messages);
                return ret;
            }
        }

        private static string[] SavedFiles()
        {
            // Returns the sorted full paths of every saved file in all subfolders, so comparisons
            // do not depend on enumeration order.
            return Directory.GetFiles(ConfigData.Settings.Path.RecDataFolderFullPath, "*", SearchOption.AllDirectories).OrderBy(f => f).ToArray();
        }

        [Fact]
        public void ReadSavesEachTripRegistersNamesAndRemovesInput()
        {
            var ret = Read(Trip1(), Trip2());

            Assert.Equal(ErrorCode.None, ret.ReturnCode);
            // Distance is in 10 m units and speed in 0.1 km/h: Trip1 runs 300 half-seconds at 10 m
            // and 200 at 5 m, giving 4000 m, which is 400.
            foreach (var (trip, distance, maxSpeed) in new[] { (Trip1(), 400, 720), (Trip2(), 200, 360) })
            {
                DriveData d = ret.Value.Single(v => v.OptionData.DriveNo == trip.DriveNo);
                OptionData o = d.OptionData;
                Assert.Equal(trip.Start, o.RecStartTimestamp);
                // 終了は最後の0.5秒のサンプルの時刻
                Assert.Equal(trip.Start.AddSeconds((trip.Speed.Sum(s => s.Count) - 1) / 2.0), o.RecStopTimestamp);
                Assert.Equal(new[] { (int)trip.StartDistance, distance, maxSpeed }, new[] { o.RecStartDistance, o.DriveDistance, o.MaxSpeed });
                Assert.Equal(new[] { trip.DriverName, trip.Id, trip.CarName, trip.AreaName }, new[] { o.DriverName, o.CarCode, o.CarName, o.AreaName1 });
                // Each trip is saved in a folder named after its start day in yyyyMMdd.
                Assert.Equal(Path.Combine(ConfigData.Settings.Path.RecDataFolderFullPath, "20240510"), Path.GetDirectoryName(d.SavePath));
                Assert.True(File.Exists(d.SavePath + ".aif"));
                // .sdd：ヘッダ48、ファイル情報48、管理情報0x2000 の後に、この運行の速度とエンジンの生データ
                Assert.Equal(HudfBuilder.SpeedDump(trip).Concat(HudfBuilder.EngineDump(trip)), File.ReadAllBytes(d.SavePath + ".sdd").Skip(96 + 0x2000));
            }
            // ファイル名の4番目は車輌コード（デジタコID）のハッシュ値：実行環境や実行ごとに変わらない
            Assert.Equal(new[] { "005A053384", "007DF59CBC" }, ret.Value.OrderBy(v => v.OptionData.DriveNo).Select(v => Path.GetFileName(v.SavePath).Split('_')[3]));
            // Two trips, each saved as one .aif and one .sdd file.
            Assert.Equal(4, SavedFiles().Length);
            // After a successful read, the online folder is empty.
            Assert.Empty(Directory.GetFiles(online));

            CrewData.Read();
            CarData.Read();
            // Names taken from the .hudf are added to the masters, including a driver name that
            // contains a comma.
            Assert.Equal(new[] { "123,山田太郎", "456,佐藤,花子" }, CrewData.List.Select(c => c.Code + "," + c.Name).OrderBy(s => s));
            Assert.Equal(new[] { "AB12CD34,品川500あ1234", "XY98ZW76,足立300さ5678" }, CarData.List.Select(c => c.Code + "," + c.Name).OrderBy(s => s));
        }

        [Fact]
        public void HeaderStructsAreReadBigEndianAndWrittenBack()
        {
            // The first 32 bytes of a dump are the header; the 4 extra bytes placed in front check
            // that the offset is honoured.
            byte[] header = HudfBuilder.SpeedDump(Trip1()).Take(32).ToArray();
            byte[] buf = new byte[] { 1, 2, 3, 4 }.Concat(header).ToArray();

            // The reader's DriveNo spans the first four bytes, so the fixed F0 00 and the 2-byte
            // drive number together read as 0xF0000001.
            var h = MarshalUtils.ByteArrayToStructure<DigiSpeedHeader1Info>(EndianUtils.ConvertByteOrder<DigiSpeedHeader1Info>(buf, 4));
            Assert.Equal(new object[] { 0xF0000001u, Trip1().Start, 123u, "AB12CD34", 7u, 5000u },
                new object[] { h.DriveNo, h.CreateTime.ToDateTime(), h.DriverCode, DigiTachoUtils.ConvertDigitachoIDToString(h.DigiTachoID), h.SerialNo, h.Distance });
            Assert.Equal(header, buf.Skip(4));          // 読んだ配列は変えない

            // Round trip: marshalling the struct and then fixing the byte order in place must
            // rebuild the original 32 bytes.
            byte[] back = MarshalUtils.StructureToByteArray(h);
            EndianUtils.FixByteOrder<DigiSpeedHeader1Info>(back, 0);
            Assert.Equal(header, back);

            // サンプル：種別、0.5秒の数、速度（ビッグエンディアン、第15ビットは1kmパルス）
            var s = MarshalUtils.ByteArrayToStructure<DigiSpeedInfo>(EndianUtils.ConvertByteOrder<DigiSpeedInfo>(new byte[] { 0x00, 0x05, 0x82, 0xD0 }, 0));
            // 0x82D0 is 0x8000 plus 0x2D0, which is 720: the pulse bit stays inside Speed.
            Assert.Equal(new[] { 0, 5, 0x82D0 }, new[] { s.Kind, s.Count, (int)s.Speed });
            Assert.Equal(new[] { 32, 16, 4 }, new[] { DigiSpeedHeader1Info.MarshalSize, DigiSpeedHeader2Info.MarshalSize, DigiSpeedInfo.MarshalSize });

        }

        [Fact]
        public void MeasurementDataIsReadFromALaterDayAndUpToTheBufferEnd()
        {
            // 23:55 から 36km/h で10分：0時からの5分で3km（300）
            HudfTrip trip = Trip1();
            trip.Start = new DateTime(2024, 5, 10, 23, 55, 0);
            trip.Speed = new[] { (360, 1200) };
            DriveData d = Read(trip).Value.Single();
            DateTime midnight = new DateTime(2024, 5, 11);

            // Requests data from midnight, a day later than the recorded start, up to the stop
            // time.
            ReturnValue<MeasurementDataInfo> ret = new OnlineMicro().GetMeasurementData(d.SavePath + ".sdd", midnight, d.OptionData.RecStopTimestamp);

            Assert.Equal(ErrorCode.None, ret.ReturnCode);
            Assert.Equal(midnight, ret.Value.StartTime);
            Assert.Equal(360, DigiTachoUtils.GetMaxSpeed(ret.Value, midnight, d.OptionData.RecStopTimestamp).Speed);
            Assert.Equal(300, DigiTachoUtils.GetDriveDistance(ret.Value, midnight, d.OptionData.RecStopTimestamp));

            // グラフの区間がデータの最後にかかるときは、あるデータだけを見る
            GraphData graph = new GraphData(d);
            Assert.Equal(ErrorCode.None, graph.ReadMeasurementData().ReturnCode);
            // A 360-second window starting one slot before the buffer end runs past it; the call
            // returns NotFoundData instead of failing.
            Assert.Equal(ErrorCode.NotFoundData, graph.GetDispRangeGraphData(BaseMicro.ExpandDataMax - 1, GraphData.DisplayScope.Sec360).ReturnCode);
        }

        [Fact]
        public void SavingATripOfAnotherRecorderTypeKeepsItsFiles()
        {
            DriveData d = Read(Trip1()).Value.Single();
            string path = d.SavePath;
            // Marks the trip as a different recorder type before saving it again.
            d.OptionData.DigiTachoType = DigiTachoType.SingleDriver;
            d.OptionData.DriverCode = 456;

            Assert.Equal(ErrorCode.None, d.UpdateOptionFile(true).ReturnCode);

            // 自社機器でないので名前は変えず、その場で .aif を書き直す
            Assert.Equal(path, d.SavePath);
            // Rereading the same .aif shows that the new driver code was written in place.
            Assert.Equal(456, DriveData.readOptionFile(path + ".aif").Value.DriverCode);
        }

        [Theory]
        [InlineData("0", "20", 1200)]   // 除去しない
        [InlineData("1", "90", 300)]    // 前後との差が閾値（90km/h）ちょうど：前の速度にする
        [InlineData("1", "91", 1200)]   // 差が閾値未満：残す
        public void NoiseSettingDecidesWhetherASpikeIsRemoved(string status, string threshold, int maxSpeed)
        {
            NoiseDisposeSettingData.settingData = new NoiseDisposeSettingData { NoiseDisposeStatus = status, SpeedUpDownDifferenceValue = threshold };
            HudfTrip trip = Trip1();
            // A one-half-second spike to 1200 between values of 300 is a jump of 900, i.e. 90
            // km/h, in both directions.
            trip.Speed = new[] { (300, 40), (1200, 1), (300, 40) };

            Assert.Equal(maxSpeed, Read(trip).Value.Single().OptionData.MaxSpeed);
        }

        [Fact]
        public void TheNoiseSettingIsReadFromAFileThatOthersHoldOpenForReading()
        {
            // The file sits beside the executable and is deleted in finally so it cannot affect
            // later reads.
            string file = Path.Combine(System.Windows.Forms.Application.StartupPath, "NoiseDisposeSetting.xml");
            using (var stream = File.Create(file))
            {
                new System.Xml.Serialization.XmlSerializer(typeof(NoiseDisposeSettingData)).Serialize(stream, new NoiseDisposeSettingData { NoiseDisposeStatus = "1", SpeedUpDownDifferenceValue = "90" });
            }
            try
            {
                // Another handle keeps the file open read-only with FileShare.Read while Read
                // loads it, so Read has to open the file with shared read access.
                using (File.Open(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    NoiseDisposeSettingData.Read();
                }
                // Both settings are stored as strings and read back here as numbers.
                Assert.Equal(new[] { 1, 90 }, new[] { NoiseDisposeSettingData.settingData.NoiseDisposeStatusNum, NoiseDisposeSettingData.settingData.SpeedUpDownDifferenceValueNum });
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Theory]
        [InlineData(false)]   // 同じ運行をもう一度：保存済みのファイル（修正を含む）をそのまま使う
        [InlineData(true)]    // 同じ運行が延びた：古いファイルを新しい運行で置き換える
        public void ReadingATripAgainKeepsOnePairOfFiles(bool longer)
        {
            DriveData first = Read(Trip1()).Value.Single();
            first.OptionData.DriverName = "修正した名前";
            // A manual edit to the saved .aif, which shows whether the second read reuses the
            // existing file.
            first.UpdateOptionFile(false);
            HudfTrip again = Trip1();
            if (longer)
            {
                // 120 more half-seconds move the stop 60 s later.
                again.Speed = again.Speed.Concat(new[] { (360, 100), (0, 20) }).ToArray();
            }

            var ret = Read(again);

            Assert.Equal(ErrorCode.None, ret.ReturnCode);
            DriveData second = ret.Value.Single();
            Assert.Equal(first.OptionData.RecStopTimestamp.AddSeconds(longer ? 60 : 0), second.OptionData.RecStopTimestamp);
            // A longer trip gets a new save path; the same trip read again keeps its old path.
            Assert.Equal(longer, first.SavePath != second.SavePath);
            Assert.Equal(longer ? "山田太郎" : "修正した名前", second.OptionData.DriverName);
            // In both cases exactly one .aif/.sdd pair remains.
            Assert.Equal(new[] { second.SavePath + ".aif", second.SavePath + ".sdd" }, SavedFiles());
        }

        [Theory]
        [InlineData(2)]      // 運行データ長の途中で終わる
        [InlineData(-10)]    // 運行データ長より短い
        public void AMalformedFileIsRenamedEudfAndNothingIsSaved(int cut)
        {
            byte[] bytes = HudfBuilder.Hudf(Trip1());
            // A cut of 2 keeps only half of the 4-byte length field; a cut of -10 removes the last
            // 10 bytes of the blocks that the length announces.
            File.WriteAllBytes(Path.Combine(online, "T0001.hudf"), bytes.Take(cut > 0 ? cut : bytes.Length + cut).ToArray());

            var ret = DriveData.LoadDigiTachoData("E:");

            Assert.Equal(ErrorCode.ReadFailure, ret.ReturnCode);
            // The input file is renamed from .hudf to .eudf in the same folder.
            Assert.Equal(new[] { Path.Combine(online, "T0001.eudf") }, Directory.GetFiles(online));
            Assert.Empty(SavedFiles());
        }
    }
}
