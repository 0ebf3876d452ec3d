/*
 * Reads a saved .sdd measurement file into separate speed and engine byte dumps and splits each
 * dump into runs, where each run starts at a header1 record. It then expands a run into a
 * half-second-per-slot MeasurementData buffer and writes each run back out as its own .sdd file.
 * readDigiTachoFile fills readFileInfoList, speedDump and engineDump. getDriveNoInfoSpeed and
 * getDriveNoInfoEngine scan those dumps into driveNoListSpeed and driveNoListEngine, and
 * LinkSpeedEngine reorders the engine list so one index names the same run in both lists.
 * CreateEvent and AnalysisData use those lists and dumps in that shared index order, so they need
 * a load and list build beforehand. Expansion threads one mutable ExpandDataInfo through
 * ExpandDataSpeed, fillSpeedZero, DeploySpeed, ExpandDataEngine and DeployEngine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace TaltaNia
{
    /// <summary>
    /// Instance state is shared across calls: the raw dumps and run lists hold whatever the last
    /// load and scan produced, and every later method indexes them without reloading.
    /// </summary>
    public class BaseMicro : BaseData
    {
        #region publicメンバ

        #region Static定数

        public const uint ManageInfoAddr = 0x80000;
        /// <summary>
        /// Written as the Size of the management entry in each saved file's info table, so readers
        /// locate the speed section ManageInfoSize bytes after the management section.
        /// </summary>
        public const uint ManageInfoSize = 0x2000;
        /// <summary>
        /// Used by DeploySpeed as the modulus for the running Distance: increments are capped below
        /// the next multiple of this value, and a flagged record rounds Distance up to that
        /// multiple.
        /// </summary>
        public const uint CardFileInfoCount = 100;
        public const string CardDiscernment = "HDGSDCAD";

        /// <summary>
        /// These strings are the FileName keys in readFileInfoList; readDigiTachoFile tags the two
        /// sections with them and later methods find each section by exact string match.
        /// </summary>
        public const string FileNameSpeed = "DIGI_SPDDAT";
        public const string FileNameEngine = "DIGI_ENGDAT";
        public const string BaseNameSpeed = "DIGI_SPDDAT";
        public const string BaseNameEngine = "DIGI_ENGDAT";
        public const string BaseNameDateCfg = "DATE_CFG";
        public const string BaseNameTestTst = "TEST_TST";
        public const string ExtensionNameDat = "DAT";
        public const string ExtensionNameSet = "009";

        public const uint SpeedAddrStart = 0;
        public const uint SpeedAddrEnd = 125798399;
        public const uint EngineAddrStart = 188697600;
        public const uint EngineAddrEnd = 314495999;
        public const uint DateCfgAddrStart = 377395200;
        public const uint DateCfgAddrEnd = 377395207;
        public const uint TestTstAddrStart = 378973184;
        public const uint TestTstAddrEnd = 378973695;
        /// <summary>
        /// getNextSectorStatus uses SpeedDatSize as the upper bound on offsets and sector numbers
        /// for both the speed and the engine dump.
        /// </summary>
        public const uint SpeedDatSize = 188697600;
        public const uint EngineDatSize = 188697600;
        public const int DateCfgSize = 8;
        public const uint EraseSize = 377927680;
        /// <summary>
        /// Records are probed per sector: getNextSectorStatus looks at the first word of the
        /// following 512-byte sector, and SetSpeedDataSize/SetEngineDataSize round run sizes up to
        /// whole sectors.
        /// </summary>
        public const int SectorSize = 512;
        public const uint CardFileSizeMax = 188697600;
        /// <summary>
        /// Caps the day offset used in ExpandDataSpeed; DayMax days of 172800 half-second slots
        /// give 15 × 172800 = 2592000, the value of ExpandDataMax below.
        /// </summary>
        public const int DayMax = 15;
        public const int ExpandDataMax = 2592000;  //HDigiの場合
        public const int StopTimeMax = 2160;  //360[h]/6[分]
        /// <summary>
        /// A word read as all ones marks unwritten space; the scanners then probe the next sector
        /// instead of reading it as a record.
        /// </summary>
        public const uint DigiDataNone = 0xFFFFFFFF;
        /// <summary>
        /// IsDataHeader1(uint) keeps the low 16 bits of a word read by BitConverter; on a
        /// little-endian machine, comparing them with DigiDataHead1 matches the byte test in the
        /// byte[] overload (first byte 0xF0, second 0x00).
        /// </summary>
        public const uint DigiDataHeadMask = 0xFFFF;
        public const uint DigiDataHead1 = 0xF0;
        public const uint DigiDataHead2 = 0xE0;
        public const uint DigiDataSpeed = 0x0;
        public const uint DigiDataEngine = 0x10;
        /// <summary>
        /// Clears the top bit of a header time. checkExpandRange treats that bit as an extra half
        /// second when it combines times.
        /// </summary>
        public const uint DigiDataHeadTimeMask = 0x7FFFFFFF;
        /// <summary>
        /// A speed record is any word whose first byte has a zero upper nibble after this mask;
        /// engine records instead need the first byte to equal DigiDataEngine exactly.
        /// </summary>
        public const uint DigiDataSpeedMask = 0xF0;
        public const ushort DigiDataSpeedUnrecorded = 0xFFFF;

        #endregion Static定数

        #region 抽出元物理ドライブ情報

        public PhysicalDriveInfo physicalDriveInfo;

        #endregion 抽出元物理ドライブ情報

        #region 読み取った生データ

        public DateTime readTimestamp;

        /// <summary>
        /// Raw speed section of the loaded file. Offsets stored in driveNoListSpeed and
        /// EventStartEndInfo are byte positions in this array.
        /// </summary>
        public byte[] speedDump;

        public byte[] engineDump;

        /// <summary>
        /// Serialized into every saved file right after the info table; its FormatTime becomes the
        /// management entry's CreatedAt.
        /// </summary>
        public ManageInfo manageInfo;

        /// <summary>
        /// One entry per speed run in dump order, after removal of adjacent duplicates; the
        /// position of an entry is the index passed to ExpandData, checkExpandRange and
        /// CreateDigiTachoFile.
        /// </summary>
        public List<DigiDriveNoInfoSpeed> driveNoListSpeed;

        /// <summary>
        /// After LinkSpeedEngine, entry i describes the same run as driveNoListSpeed[i], or is an
        /// empty placeholder with Size 0 when no engine run matched.
        /// </summary>
        public List<DigiDriveNoInfoEngine> driveNoListEngine;

        #endregion 読み取った生データ

        #region 判読データ

        /// <summary>
        /// After a successful readDigiTachoFile it holds exactly two entries, speed then engine; it
        /// is cleared only on that path, so a failed read leaves the previous entries.
        /// </summary>
        public List<ReadFileInfo> readFileInfoList = new List<ReadFileInfo>();

        /// <summary>
        /// Sum of the speed run sizes, each rounded up to whole sectors; it is computed before
        /// duplicate runs are removed, so it includes them.
        /// </summary>
        public int speedDataSize;

        public int engineDataSize;

        #endregion 判読データ

        #endregion publicメンバ

        #region public公開メソッド

        #region 抽出

        /// <summary>
        /// StartAddress is relative to the start of the .sdd info table, not to the start of the
        /// file; Size is the section length in bytes.
        /// </summary>
        public class ReadFileInfo
        {
            public string FileName
            {
                get;
                set;
            }

            public uint StartAddress
            {
                get;
                set;
            }

            public uint Size
            {
                get;
                set;
            }
        }

        /// <summary>
        /// ファイルから計測データを抽出します。
        /// </summary>
        /// <param name="path">抽出するファイル名</param>
        public ReturnValue<MeasurementDataInfo> GetMeasurementData(string path, DateTime start, DateTime end)
        {
            // Loads the file, rebuilds both run lists and links them before expanding; ExpandData
            // indexes both lists, so this order has to be kept.
            try
            {
                Log.MethodStart(path, start, end);

                #region 一時ファイルから必要な情報を読み込む

                var res = readDigiTachoFile(path);
                if(res.ReturnCode != ErrorCode.None) {
                    Log.TraceLog.Write(String.Format("readDigiTachoFile error. ret={0}", res.ReturnCode));
                    return res.WrapDefalut<MeasurementDataInfo>(ErrorCode.ReadFailure);
                }

                // readDigiTachoFile adds the speed entry on every successful return, so this
                // lookup is non-null here.
                var speed = readFileInfoList.FirstOrDefault(x => x.FileName == BaseMicro.FileNameSpeed);
                var ret = this.getDriveNoInfoSpeed(speed);
                if(ret.ReturnCode != ErrorCode.None) {
                    Log.TraceLog.Write(String.Format("getDriveNoInfoSpeed error. ret={0}", ret.ReturnCode));
                    return ret.WrapDefalut<MeasurementDataInfo>(ErrorCode.ReadFailure);
                }
                this.driveNoListSpeed = ret.Value;

                var engine = readFileInfoList.FirstOrDefault(x => x.FileName == BaseMicro.FileNameEngine);
                // The engine list may come back empty; LinkSpeedEngine then fills it with
                // placeholders so index 0 still exists.
                this.driveNoListEngine = this.getDriveNoInfoEngine(engine);

                this.LinkSpeedEngine();

                #endregion 一時ファイルから必要な情報を読み込む

                // Index 0 and drive number 0 expand only the first run; adding one to the end
                // value widens the range so the requested end second falls inside it.
                var result = this.ExpandData(0, start.ToCTime(), end.ToCTime() + 1, 0);
                if(result.ReturnCode != ErrorCode.None) {
                    Log.TraceLog.Write(String.Format("ExpandData error. ret={0}", result.ReturnCode));
                    return result.WrapDefalut<MeasurementDataInfo>(ErrorCode.ReadFailure);
                }

                return ReturnValue.Create(ErrorCode.None, result.Value);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        #endregion 抽出

        #region 前処理

        #region ドライブ番号抽出
        /// <summary>
        /// Offset is the byte position of the run's header1 in speedDump; Size is the byte count
        /// from that header up to the next header or the end of the data, as counted in
        /// getDriveNoInfoSpeed.
        /// </summary>
        public class DigiDriveNoInfoSpeed
        {
            public uint DriveNo
            {
                get;
                set;
            }

            public int Offset
            {
                get;
                set;
            }

            public int Size
            {
                get;
                set;
            }

            public CTime Time
            {
                get;
                set;
            }

            public uint DriverCode
            {
                get;
                set;
            }

            public ulong DigiTachoID
            {
                get;
                set;
            }

            public uint SerialNo
            {
                get;
                set;
            }
        }

        /// <summary>
        /// LinkSpeedEngine inserts default instances of this class as placeholders; their Offset
        /// and Size of 0 make ExpandDataEngine do nothing and CreateDigiTachoFile write no engine
        /// section.
        /// </summary>
        public class DigiDriveNoInfoEngine
        {
            public uint DriveNo
            {
                get;
                set;
            }

            public int Offset
            {
                get;
                set;
            }

            public int Size
            {
                get;
                set;
            }

            public CTime Time
            {
                get;
                set;
            }

            public uint DriverCode
            {
                get;
                set;
            }

            public ulong DigiTachoID
            {
                get;
                set;
            }

            public uint SerialNo
            {
                get;
                set;
            }
        }

        #endregion ドライブ番号抽出

        /// <summary>
        /// イベント情報を生成し返します。
        /// </summary>
        public ReturnValue<List<EventStartEndInfo>> CreateEvent()
        {
            try {
                // Counts runs first so an over-limit file is rejected before the run lists are
                // built; this relies on speedDump and readFileInfoList being loaded already.
                Log.MethodStart();

                #region ドライブ番号情報の取得

                var speed = readFileInfoList.FirstOrDefault(x => x.FileName == BaseMicro.FileNameSpeed);
                var engine = readFileInfoList.FirstOrDefault(x => x.FileName == BaseMicro.FileNameEngine);
                var ret = this.getDriveCount(speed);
                // Only NotFoundData (no header1 at all) is turned into ReadFailure here; other
                // codes go on to the limit check.
                if (ret.ReturnCode == ErrorCode.NotFoundData) {
                    Log.TraceLog.Write(String.Format("getDriveCount error. ret={0}", ret.ReturnCode));
                    return ret.WrapDefalut<List<EventStartEndInfo>>(ErrorCode.ReadFailure);
                }
                // Rejects files whose run count exceeds the configured display limit with
                // OverLimit.
                if (ret.Value > ConfigData.Settings.General.DisplayNumberUpperLimitNum) {
                    Log.TraceLog.Write(String.Format("getDriveCount error. ret={0}", ret.ReturnCode));
                    return ReturnValue.CreateDefault<List<EventStartEndInfo>>(ErrorCode.OverLimit);
                }

                var speedResult = getDriveNoInfoSpeed(speed);
                if (speedResult.ReturnCode != ErrorCode.None) {
                    Log.TraceLog.Write(String.Format("getDriveNoInfoSpeed error. ret={0}", speedResult.ReturnCode));
                    return speedResult.WrapDefalut<List<EventStartEndInfo>>(ErrorCode.ReadFailure);
                }
                this.driveNoListSpeed = speedResult.Value;
                this.driveNoListEngine = this.getDriveNoInfoEngine(engine);

                // Linking keeps engine index i on the same run as speed index i, which
                // AnalysisData relies on when it passes the event index to ExpandData.
                this.LinkSpeedEngine();

                #endregion ドライブ番号情報の取得

                var result = new List<EventStartEndInfo>();
                // Builds one event per speed run in list order, so event i and run i share an
                // index; the first failing run aborts the whole list.
                foreach (DigiDriveNoInfoSpeed info in this.driveNoListSpeed) {
                    var res = this.getDigiSpeedStartEnd(info.Offset, info.Size);
                    if (res.ReturnCode != ErrorCode.None) {
                        Log.TraceLog.Write(String.Format("getDigiSpeedStartEnd error. ret={0}", res.ReturnCode));
                        return res.WrapDefalut<List<EventStartEndInfo>>(ErrorCode.NotFoundData, ErrorCode.ReadFailure);
                    }
                    result.Add(res.Value);
                }

                return ReturnValue.Create<List<EventStartEndInfo>>(ErrorCode.None, result);
            }
            finally {
                Log.MethodEnd();
            }

        }

        #region ドライブ番号抽出

        /// <summary>
        /// ドライブ番号がいくつあるか取得します
        /// </summary>
        /// <param name="info">デジタコデータの情報</param>
        /// <returns></returns>
        private ReturnValue<int> getDriveCount(ReadFileInfo info)
        {
            try {
                Log.MethodStart(info);

                int speedIndex = 0;
                int driveNoCount = 0;
                // Each pass reads one 4-byte word at speedIndex; the step depends on whether that
                // word is empty, a header1 or anything else.
                while (speedIndex < (int)info.Size) {
                    //先頭4バイトは次セクタのステータスを確認するためデータ列として取得しておく
                    var wkHeader = BitConverter.ToUInt32(this.speedDump, speedIndex);
                    //解析対象データ終了判断
                    if (wkHeader == BaseMicro.DigiDataNone) {
                        //次セクタがどうなっているか見る
                        ReturnCode ret = this.getNextSectorStatus(this.speedDump, speedIndex);
                        // Empty word: the status of the next sector's first word decides whether
                        // the data has ended, continues, or resumes at a header later in this
                        // sector.
                        switch (ret) {
                            case ReturnCode.NotFoundData:
                                //次のセクタから先頭4バイト全0＝終了
                                goto LoopEnd;
                            // Data continues in the next sector, so the empty word is stepped over
                            // like an ordinary record.
                            case ReturnCode.ExistsData:
                                break;
                            // Advances record by record until the following slot holds a header1;
                            // the outer step below then lands exactly on that header.
                            case ReturnCode.ExistsHedaer:
                                //同じセクタに8バイト以上続くデータがあるかもしれないので残りサイズ分8バイトごとに見る
                                while (speedIndex < (int)info.Size) {
                                    if (IsDataHeader1(this.speedDump, speedIndex + DigiSpeedInfo.MarshalSize)) {
                                        break;
                                    }
                                    speedIndex += DigiSpeedInfo.MarshalSize;
                                }
                                break;
                            // Argument from getNextSectorStatus ends up here and is reported as
                            // ExpandFailure.
                            default:
                                return ReturnValue.CreateDefault<int>(ErrorCode.ExpandFailure);
                        }
                    }
                    else {
                        // Only header1 words are counted; header2 and plain records all fall
                        // through to the fixed record-size step.
                        if (IsDataHeader1(wkHeader)) {
                            driveNoCount++;
                            speedIndex += DigiSpeedHeader1Info.MarshalSize;
                            continue;
                        }
                    }

                    speedIndex += DigiSpeedInfo.MarshalSize;
                }
            // Reached by goto when no further data exists, or by the loop running to info.Size.
            LoopEnd:
                if (driveNoCount == 0) {
                    return ReturnValue.CreateDefault<int>(ErrorCode.NotFoundData);
                }

                return ReturnValue.Create<int>(ErrorCode.None, driveNoCount);
            }
            finally {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 1ファイル分の配列からの位置から1セクタ先のデータが、
        /// 実データか、空データか、先頭ポインタかを返します。
        /// </summary>
        /// <param name="buf">1ファイル分の配列</param>
        /// <param name="offset">配列上の位置(byte)</param>
        /// <returns></returns>
        private ReturnCode getNextSectorStatus(byte[] buf, int offset)
        {
            if (offset < 0 || BaseMicro.SpeedDatSize < offset) {
                Log.TraceLog.Write(String.Format("Argument error. ret={0}", offset));
                return ReturnCode.Argument;
            }

            int nextSector = offset / BaseMicro.SectorSize + 1;
            // Past the last sector of a SpeedDatSize-byte area, or past the buffer, is treated as
            // no more data.
            if (BaseMicro.SpeedDatSize / BaseMicro.SectorSize < nextSector) {
                return ReturnCode.NotFoundData;
            }

            int nextSectCursor = nextSector * BaseMicro.SectorSize;
            if (buf.Length <= nextSectCursor) {
                return ReturnCode.NotFoundData;
            }

            uint nextSectorData = BitConverter.ToUInt32(buf, nextSectCursor);
            // An empty word ends the data; a header1 means a new run starts there; anything else
            // is continuing data.
            if (nextSectorData == BaseMicro.DigiDataNone) {
                return ReturnCode.NotFoundData;
            }
            else if (IsDataHeader1(nextSectorData)) {
                return ReturnCode.ExistsHedaer;
            }
            else {
                return ReturnCode.ExistsData;
            }
        }

        /// <summary>
        /// Result of getNextSectorStatus; Argument comes back only for a negative offset or one
        /// beyond SpeedDatSize.
        /// </summary>
        public enum ReturnCode
        {
            Success = 0,
            Argument,
            NotFoundData,
            ExistsHedaer,
            ExistsData,
        }

        /// <summary>
        /// ドライブ番号が含まれるヘッダデータを解析る
        /// </summary>
        /// <param name="info">デジタコデータの情報</param>
        /// <returns></returns>
        private ReturnValue<List<DigiDriveNoInfoSpeed>> getDriveNoInfoSpeed(ReadFileInfo info)
        {
            try {
                Log.MethodStart(info);

                var resultList = new List<DigiDriveNoInfoSpeed>();
                int speedIndex = 0;
                int sizeCount = 0;
                int driveNoCount = 0;
                // sizeCount holds the byte length of the run currently open; it closes into the
                // previous entry's Size when the next header1 appears or the walk ends.
                while (speedIndex < (int)info.Size) {
                    //先頭4バイトは次セクタのステータスを確認するためデータ列として取得しておく
                    var wkHeader = BitConverter.ToUInt32(this.speedDump, speedIndex);
                    //解析対象データ終了判断
                    if (wkHeader == BaseMicro.DigiDataNone) {
                        //次セクタがどうなっているか見る
                        ReturnCode ret = this.getNextSectorStatus(this.speedDump, speedIndex);
                        switch (ret) {
                            case ReturnCode.NotFoundData:
                                //次のセクタから先頭4バイト全0＝終了
                                goto LoopEnd;
                            case ReturnCode.ExistsData:
                                break;
                            // The steps taken inside this inner loop are not added to sizeCount;
                            // only the outer step after it is.
                            case ReturnCode.ExistsHedaer:
                                //同じセクタに8バイト以上続くデータがあるかもしれないので残りサイズ分8バイトごとに見る
                                while (speedIndex < (int)info.Size) {
                                    if (IsDataHeader1(this.speedDump, speedIndex + DigiSpeedInfo.MarshalSize)) {
                                        break;
                                    }
                                    speedIndex += DigiSpeedInfo.MarshalSize;
                                }
                                break;
                            default:
                                return ReturnValue.CreateDefault<List<DigiDriveNoInfoSpeed>>(ErrorCode.ExpandFailure);
                        }
                    }
                    else {
                        // The header is read with the byte-order conversion defined for
                        // DigiSpeedHeader1Info before its fields are copied.
                        if (IsDataHeader1(wkHeader)) {
                            DigiSpeedHeader1Info headerInfo =
                                MarshalUtils.ByteArrayToStructure<DigiSpeedHeader1Info>(
                                    EndianUtils.ConvertByteOrder<DigiSpeedHeader1Info>(
                                        this.speedDump, speedIndex));
                            resultList.Add(
                                new DigiDriveNoInfoSpeed() {
                                    DriveNo = headerInfo.DriveNo,
                                    Offset = speedIndex,
                                    Time = headerInfo.CreateTime,
                                    DriverCode = headerInfo.DriverCode,
                                    DigiTachoID = headerInfo.DigiTachoID,
                                    SerialNo = headerInfo.SerialNo
                                }
                                );
                            // Closes the previous run. Example: header at 0 of length H followed
                            // by three records of DigiSpeedInfo.MarshalSize bytes each puts the
                            // next header at H + 3 × that size, which becomes the previous run's
                            // Size.
                            if (driveNoCount > 0) {
                                resultList[driveNoCount - 1].Size = sizeCount;
                            }
                            driveNoCount++;
                            // The new run's length starts with its own header size.
                            sizeCount = DigiSpeedHeader1Info.MarshalSize;
                            speedIndex += DigiSpeedHeader1Info.MarshalSize;
                            continue;
                        }
                    }

                    sizeCount += DigiSpeedInfo.MarshalSize;
                    speedIndex += DigiSpeedInfo.MarshalSize;
                }
            LoopEnd:
                if (driveNoCount == 0) {
                    return ReturnValue.CreateDefault<List<DigiDriveNoInfoSpeed>>(ErrorCode.NotFoundData);
                }
                // The last run is closed here because no following header1 closes it.
                resultList[driveNoCount - 1].Size = sizeCount;

                // Runs before duplicate removal, so speedDataSize counts duplicate runs as well.
                this.SetSpeedDataSize(resultList);

                // Dedup works in place on resultList, so the returned list and list indices
                // reflect the removals.
                this.RemoveRedundancySpeed(resultList);

                return ReturnValue.Create<List<DigiDriveNoInfoSpeed>>(ErrorCode.None, resultList);
            }
            finally {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// DigiHeaderSpeedのリストからSpeedデータエリアのサイズを取得
        /// </summary>
        private void SetSpeedDataSize(List<DigiDriveNoInfoSpeed> digiHeaderInfoList)
        {
            try {
                Log.MethodStart(digiHeaderInfoList);

                speedDataSize = 0;
                foreach (DigiDriveNoInfoSpeed digiHeaderInfo in digiHeaderInfoList) {
                    int sectorCnt = digiHeaderInfo.Size / BaseMicro.SectorSize;
                    if (digiHeaderInfo.Size % BaseMicro.SectorSize != 0) {
                        sectorCnt++;
                    }
                    speedDataSize += sectorCnt * BaseMicro.SectorSize;
                }
                return;
            }
            finally {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// Speedのドライブ番号の冗長を取り除いた結果を
        /// DigiHeaderInfoのリストで返します
        /// </summary>
        /// <param name="digiHeaderInfoList">取得したドライブ番号の一覧</param>
        private void RemoveRedundancySpeed(List<DigiDriveNoInfoSpeed> digiHeaderInfoList)
        {
            try {
                Log.MethodStart(digiHeaderInfoList);

                for (int i = 0; i + 1 < digiHeaderInfoList.Count; i++) {
                    if (digiHeaderInfoList[i].DriveNo == digiHeaderInfoList[i + 1].DriveNo &&
                        digiHeaderInfoList[i].Time.Time == digiHeaderInfoList[i + 1].Time.Time &&
                        digiHeaderInfoList[i].DriverCode == digiHeaderInfoList[i + 1].DriverCode &&
                        digiHeaderInfoList[i].DigiTachoID == digiHeaderInfoList[i + 1].DigiTachoID) {
                        if (digiHeaderInfoList[i].Size > digiHeaderInfoList[i + 1].Size) {
                            digiHeaderInfoList.RemoveAt(i + 1);
                        }
                        else {
                            digiHeaderInfoList.RemoveAt(i);
                        }
                        // Stepping back one, and the i++ that follows, re-tests the same position
                        // against its new neighbour, so three matching runs in a row collapse to
                        // one; at i = 0 it goes to -1 and returns to 0.
                        i--;
                        continue;
                    }
                }
            }
            finally {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// ドライブ番号抽出を行うメソッド。
        /// </summary>
        /// <param Name="info">処理するファイル情報 </param>
        /// <returns>処理結果</returns>
        private List<DigiDriveNoInfoEngine> getDriveNoInfoEngine(ReadFileInfo info)
        {
            try {
                Log.MethodStart(info);

                if (info == null) {
                    return new List<DigiDriveNoInfoEngine>();
                }

                var resultList = new List<DigiDriveNoInfoEngine>();
                int engineIndex = 0;
                int sizeCount = 0;
                int driveNoCount = 0;
                // Sector probing goes through getNextSectorStatus, which applies the speed-area
                // bound SpeedDatSize to engine offsets as well.
                while (engineIndex < info.Size) {
                    //先頭4バイトは次セクタのステータスを確認するためデータ列として取得しておく
                    var wkHeader = BitConverter.ToUInt32(this.engineDump, engineIndex);
                    //解析対象データ終了判断
                    if (wkHeader == BaseMicro.DigiDataNone) {
                        //次セクタがどうなっているか見る
                        ReturnCode ret = this.getNextSectorStatus(this.engineDump, engineIndex);
                        switch (ret) {
                            case ReturnCode.NotFoundData:
                                goto LoopEnd;
                            case ReturnCode.ExistsData:
                                break;
                            case ReturnCode.ExistsHedaer:
                                //同じセクタに8バイト以上続くデータがあるかもしれないので残りサイズ分8バイトごとに見る
                                while (engineIndex < (int)info.Size) {
                                    if (IsDataHeader1(this.engineDump, engineIndex + DigiEngineInfo.MarshalSize)) {
                                        break;
                                    }
                                    engineIndex += DigiEngineInfo.MarshalSize;
                                }
                                break;
                            default:
                                return new List<DigiDriveNoInfoEngine>();
                        }
                    }
                    else {
                        if (IsDataHeader1(wkHeader)) {
                            DigiEngineHeaderInfo headerInfo =
                                MarshalUtils.ByteArrayToStructure<DigiEngineHeaderInfo>(
                                    EndianUtils.ConvertByteOrder<DigiEngineHeaderInfo>(
                                        this.engineDump, engineIndex));
                            resultList.Add(
                                new DigiDriveNoInfoEngine() {
                                    DriveNo = headerInfo.DriveNo,
                                    Offset = engineIndex,
                                    Time = headerInfo.CreateTime,
                                    DriverCode = headerInfo.DriverCode,
                                    DigiTachoID = headerInfo.DigiTachoID,
                                    SerialNo = headerInfo.SerialNo
                                }
                                );
                            if (driveNoCount > 0) {
                                resultList[driveNoCount - 1].Size = sizeCount;
                            }
                            driveNoCount++;
                            sizeCount = DigiEngineHeaderInfo.MarshalSize;
                            engineIndex += DigiEngineHeaderInfo.MarshalSize;
                            continue;
                        }
                    }
                    sizeCount += DigiEngineInfo.MarshalSize;
                    engineIndex += DigiEngineInfo.MarshalSize;
                }
            LoopEnd:
                if (driveNoCount == 0) {
                    return new List<DigiDriveNoInfoEngine>();
                }
                resultList[driveNoCount - 1].Size = sizeCount;

                // As with speed, the engine area size is computed before duplicate runs are
                // removed.
                this.SetEngineDataSize(resultList);

                this.RemoveRedundancyEngine(resultList);

                return resultList;
            }
            finally {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// DigiHeaderSpeedのリストからEngineデータエリアのサイズを取得
        /// </summary>
        private void SetEngineDataSize(List<DigiDriveNoInfoEngine> digiHeaderInfoList)
        {
            try {
                Log.MethodStart(digiHeaderInfoList);

                engineDataSize = 0;
                foreach (DigiDriveNoInfoEngine digiHeaderInfo in digiHeaderInfoList) {
                    int sectorCnt = digiHeaderInfo.Size / BaseMicro.SectorSize;
                    if (digiHeaderInfo.Size % BaseMicro.SectorSize != 0) {
                        sectorCnt++;
                    }
                    engineDataSize += sectorCnt * BaseMicro.SectorSize;
                }
                return;
            }
            finally {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// Engineのドライブ番号の冗長を取り除いた結果を
        /// DigiHeaderInfoのリストで返します
        /// </summary>
        /// <param name="digiHeaderInfoList">取得したドライブ番号の一覧</param>
        private void RemoveRedundancyEngine(List<DigiDriveNoInfoEngine> digiHeaderInfoList)
        {
            try {
                Log.MethodStart(digiHeaderInfoList);

                for (int i = 0; i + 1 < digiHeaderInfoList.Count; i++) {
                    if (digiHeaderInfoList[i].DriveNo == digiHeaderInfoList[i + 1].DriveNo &&
                        digiHeaderInfoList[i].Time.Time == digiHeaderInfoList[i + 1].Time.Time &&
                        digiHeaderInfoList[i].DriverCode == digiHeaderInfoList[i + 1].DriverCode &&
                        digiHeaderInfoList[i].DigiTachoID == digiHeaderInfoList[i + 1].DigiTachoID) {
                        if (digiHeaderInfoList[i].Size > digiHeaderInfoList[i + 1].Size) {
                            digiHeaderInfoList.RemoveAt(i + 1);
                        }
                        else {
                            digiHeaderInfoList.RemoveAt(i);
                        }
                        i--;
                        continue;
                    }
                }
            }
            finally {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// ドライブ番号で各データを紐付けます
        /// </summary>
        private void LinkSpeedEngine()
        {
            try {
                Log.MethodStart();

                // 走行速度と渦電流動力の抽出結果を紐付ける
                int endPos = 0;
                for (int i = 0; i < driveNoListSpeed.Count; i++) {
                    endPos = 0;
                    // Each search starts from engine index 0 and takes the first matching entry.
                    while (endPos < driveNoListEngine.Count) {
                        if (driveNoListSpeed[i].DriveNo == driveNoListEngine[endPos].DriveNo &&
                            driveNoListSpeed[i].Time.Time == driveNoListEngine[endPos].Time.Time &&
                            driveNoListSpeed[i].DriverCode == driveNoListEngine[endPos].DriverCode &&
                            driveNoListSpeed[i].DigiTachoID == driveNoListEngine[endPos].DigiTachoID) {

                            // Swapping, rather than inserting, moves the entry at i to the old
                            // position of the match; a later pass can still find it there.
                            if (i != endPos) {
                                driveNoListEngine.Swap(i, endPos);
                            }
                            break;
                        }
                        endPos++;
                    }
                    // endPos reaches Count only when nothing matched; the placeholder pushes later
                    // engine entries back one position.
                    if (driveNoListEngine.Count <= endPos) {
                        DigiDriveNoInfoEngine info = new DigiDriveNoInfoEngine();
                        driveNoListEngine.Insert(i, info);
                    }
                }
            }
            finally {
                Log.MethodEnd();
            }
        }

        #endregion ドライブ番号抽出

        #region イベント情報生成

        /// <summary>
        /// Offsets are byte positions in speedDump; StartTime has the half-second flag cleared, and
        /// EndTime is whole seconds computed from the half-second count.
        /// </summary>
        public class EventStartEndInfo
        {
            public int StartOffset
            {
                get;
                set;
            }

            public int EndOffset
            {
                get;
                set;
            }

            public int Size
            {
                get;
                set;
            }

            public uint DriveNo
            {
                get;
                set;
            }

            public uint DriverCode
            {
                get;
                set;
            }

            public ulong DigiTachoID
            {
                get;
                set;
            }

            public CTime StartTime
            {
                get;
                set;
            }

            public uint StartDistance
            {
                get;
                set;
            }

            public uint EndDistance
            {
                get;
                set;
            }

            public CTime EndTime
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Cursor shared by one expansion. StartTime, EndTime and StartPreset are half-second
        /// counts; Position is a slot index relative to StartPreset; Distance plus DistancePuti is
        /// the running distance with its remainder; LastSpeed and LastEngine are the starting
        /// points for interpolation.
        /// </summary>
        private class ExpandDataInfo
        {
            public uint StartTime
            {
                get;
                set;
            }

            public uint EndTime
            {
                get;
                set;
            }

            public uint Position
            {
                get;
                set;
            }

            public uint StartPreset
            {
                get;
                set;
            }

            public uint Distance
            {
                get;
                set;
            }

            public uint DistancePuti
            {
                get;
                set;
            }

            public uint LastSpeed
            {
                get;
                set;
            }

            public uint LastEngine
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Replays one speed run without a buffer to find its end time and end distance;
        /// startOffset must point at a header1, otherwise NotFoundData is returned.
        /// </summary>
        private ReturnValue<EventStartEndInfo> getDigiSpeedStartEnd(int startOffset, int size)
        {
            try {
                Log.MethodStart(startOffset, size);

                var ret = new EventStartEndInfo();

                DigiSpeedHeader1Info headerData =
                    MarshalUtils.ByteArrayToStructure<DigiSpeedHeader1Info>(
                        EndianUtils.ConvertByteOrder<DigiSpeedHeader1Info>(
                            this.speedDump, startOffset));
                if (!IsDataHeader1(this.speedDump, startOffset)) {
                    Log.TraceLog.Write(string.Format("先頭が運行番号データでない. {0}", this.speedDump[startOffset]));
                    return ReturnValue.CreateDefault<EventStartEndInfo>(ErrorCode.NotFoundData);
                }
                // Only the low 16 bits of the header's drive number are kept.
                ret.DriveNo = (ushort)headerData.DriveNo;
                ret.StartTime = new CTime(headerData.CreateTime.Time & BaseMicro.DigiDataHeadTimeMask);
                ret.StartDistance = headerData.Distance;

                ExpandDataInfo expandDataInfo = new ExpandDataInfo();

                uint position = 0;
                int index = startOffset;
                // position is an absolute half-second count: header1 sets it, header2 only moves
                // it forward, and each speed record adds its Count.
                while (index < size + startOffset) {
                    if (IsDataHeader1(this.speedDump, index)) {

                        #region ヘッダ１情報

                        headerData = MarshalUtils.ByteArrayToStructure<DigiSpeedHeader1Info>(
                            EndianUtils.ConvertByteOrder<DigiSpeedHeader1Info>(
                                this.speedDump, index));
                        position = this.ConvertHeaderTime(headerData.CreateTime);
                        ret.DriverCode = headerData.DriverCode;
                        ret.DigiTachoID = headerData.DigiTachoID;

                        index += DigiSpeedHeader1Info.MarshalSize;

                        expandDataInfo.StartTime = this.ConvertHeaderTime(ret.StartTime);

                        // Splits the start into a day base and a slot within that day, 172800
                        // half-second slots being one day. Example: StartTime 345700 gives
                        // Position 100 and StartPreset 345600.
                        expandDataInfo.Position = expandDataInfo.StartTime % 172800;

                        expandDataInfo.StartPreset = expandDataInfo.StartTime - expandDataInfo.Position;

                        #endregion ヘッダ１情報

                        continue;
                    }

                    if (IsDataHeader2(this.speedDump, index)) {

                        #region ヘッダ２情報

                        DigiSpeedHeader2Info headerInfo =
                            MarshalUtils.ByteArrayToStructure<DigiSpeedHeader2Info>(
                                EndianUtils.ConvertByteOrder<DigiSpeedHeader2Info>(
                                    this.speedDump, index));

                        uint time = this.ConvertHeaderTime(headerInfo.CreateTime);
                        // A header2 earlier than the current position is ignored, so time never
                        // moves backwards.
                        if (position < time) {
                            position = time;
                        }

                        index += DigiSpeedHeader2Info.MarshalSize;

                        #endregion ヘッダ２情報

                        continue;
                    }

                    // The walk stops at the first word that is neither header nor speed record,
                    // for example a 0xFF padding word.
                    if ((this.speedDump[index] & BaseMicro.DigiDataSpeedMask) != BaseMicro.DigiDataSpeed) {
                        break;
                    }

                    #region 走行データ

                    DigiSpeedInfo speedData = MarshalUtils.ByteArrayToStructure<DigiSpeedInfo>(
                        EndianUtils.ConvertByteOrder<DigiSpeedInfo>(this.speedDump, index));

                    position += speedData.Count;

                    // With no buffer passed, DeploySpeed only advances Position and accumulates
                    // Distance; the end values come from the running half-second count.
                    DeploySpeed(speedData, ret.StartTime.Time, 0, position / 2u, position % 2u, expandDataInfo);

                    index += DigiSpeedInfo.MarshalSize;

                    #endregion 走行データ
                }

                #region 最終データ(イベント情報)

                // The last occupied slot is position - 1. Example: start 1000 half-seconds and
                // records totalling 10 give position 1010, so EndTime = 1009/2 = 504 seconds; the
                // trailing half second is dropped.
                if (expandDataInfo.StartTime < position) {
                    ret.EndTime = new CTime((position - 1) / 2u);
                }
                else {
                    ret.EndTime = new CTime(position / 2u);
                }

                // headerData holds the last header1 seen, so its Distance is the base the replayed
                // distance is added to.
                ret.EndDistance = headerData.Distance + expandDataInfo.Distance;

                #endregion 最終データ(イベント情報)

                return ReturnValue.Create<EventStartEndInfo>(ErrorCode.None, ret);
            }
            finally {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// Header times carry a half-second flag in bit 31; a one-bit left rotation moves that bit
        /// into bit 0 and doubles the masked seconds. Example: 1000 with the flag set becomes 2001
        /// half-seconds.
        /// </summary>
        private uint ConvertHeaderTime(CTime time)
        {
            try {
                Log.MethodStart(time);

                return CommonLib.RotateLeft(time.Time, 1);
            }
            finally {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 走行データをバッファに配置します
        /// </summary>
        /// <param Name="digiSpeedInfo"></param>
        /// <param Name="startTime"></param>
        /// <param Name="startTime05sec"></param>
        /// <param Name="endTime"></param>
        /// <param Name="endTime05sec"></param>
        /// <param Name="expandDataInfo"></param>
        /// <param Name="dataList"></param>
        private void DeploySpeed(DigiSpeedInfo digiSpeedInfo,
            uint startTime, uint startTime05sec, uint endTime, uint endTime05sec, ExpandDataInfo expandDataInfo, MeasurementData[] dataList = null)
        {
            // Both bounds are slot indices relative to the day base; with unsigned arithmetic, a
            // startTime of 0 makes these values meaningless, which is why the test below
            // short-circuits on startTime == 0.
            uint timeSt = startTime * 2 + startTime05sec - expandDataInfo.StartPreset;
            uint timeEd = endTime * 2 + endTime05sec - expandDataInfo.StartPreset;
            // The low 15 bits are the speed; bit 15 is a separate flag handled after the loop.
            int speed = digiSpeedInfo.Speed & 0x7FFF;
            uint lastSpeed = expandDataInfo.LastSpeed;
            long speedDiff = speed - lastSpeed;
            for (int speedIndex = 1; speedIndex <= digiSpeedInfo.Count; speedIndex++) {
                // && binds tighter than ||: a zero startTime accepts every slot, otherwise only
                // slots inside [timeSt, timeEd] get speed and distance.
                if (startTime == 0 || timeSt <= expandDataInfo.Position && expandDataInfo.Position <= timeEd) {
                    long workSpeed = speed;
                    // Intermediate slots ramp toward the new value. Example: LastSpeed 0, speed
                    // 40, Count 4 gives 10, 20, 30; the last slot gets 40 exactly from the line
                    // above.
                    if (digiSpeedInfo.Count > 1 && speedIndex < digiSpeedInfo.Count) {
                        workSpeed = lastSpeed + speedDiff * speedIndex / digiSpeedInfo.Count;
                    }

                    // The remainder below 1000 is kept in DistancePuti for the next slot. Example:
                    // workSpeed 72 and remainder 950 give 72·100/72 + 950 = 1050, so 1 is added
                    // and 50 carried.
                    long workDistance = workSpeed * 100L / 72 + expandDataInfo.DistancePuti;
                    uint distanceAdd = (uint)(workDistance / 1000);
                    expandDataInfo.DistancePuti = (uint)(workDistance % 1000);
                    uint mod = expandDataInfo.Distance % CardFileInfoCount;
                    // Distance never crosses the next multiple of CardFileInfoCount here. Example:
                    // Distance 195 and add 7 give mod 95 and 102 ≥ 100, so Distance becomes 195 +
                    // (99 - 95) = 199.
                    if (distanceAdd + mod >= CardFileInfoCount) {
                        expandDataInfo.Distance += (CardFileInfoCount - 1) - mod;
                    }
                    else {
                        expandDataInfo.Distance += distanceAdd;
                    }
                    if (dataList != null) {
                        dataList[expandDataInfo.Position].Speed = (ushort)workSpeed;
                    }
                }
                if (dataList != null) {
                    dataList[expandDataInfo.Position].Distance = expandDataInfo.Distance;
                }
                // Position stops at the last slot of the buffer, and any further slots overwrite
                // that slot.
                if (expandDataInfo.Position + 1 < ExpandDataMax) {
                    expandDataInfo.Position++;
                }
            }
            // Flag bit 15 rounds Distance up to the next multiple of CardFileInfoCount and clears
            // the remainder. Example: 199 becomes 199 - 99 + 100 = 200; 200 becomes 300. The last
            // written slot gets the same value.
            if ((digiSpeedInfo.Speed & 0x8000) == 0x8000) {
                expandDataInfo.DistancePuti = 0;
                if (dataList != null) {
                    dataList[expandDataInfo.Position - 1].Distance = expandDataInfo.Distance - expandDataInfo.Distance % CardFileInfoCount + CardFileInfoCount;
                }
                expandDataInfo.Distance = expandDataInfo.Distance - expandDataInfo.Distance % CardFileInfoCount + CardFileInfoCount;
            }
            // Stores the masked speed, so the next record interpolates from it.
            expandDataInfo.LastSpeed = (uint)speed;
        }

        #endregion イベント情報生成

        /// <summary>
        /// Drops the speed dump reference; any later method that reads speedDump needs it loaded
        /// again, which in the shown code only readDigiTachoFile does.
        /// </summary>
        public void SpeedDumpInit()
        {
            this.speedDump = null;
        }


        /// <summary>
        /// 時刻情報を含む(西暦下１桁、月、日、時、分
        /// および秒＝再生アプリの時刻情報精度〕＋(0.5 秒＝走行速度記憶の時刻情報精度)
        /// の各情報を整合加工(=6 秒補間〕のうえ加工しながら再生データの記憶をし、
        /// 機器ルに伝送するための記憶をバッファに行う。
        /// （注：＋部分は(秒＋0.5 秒）/0.5秒として
        /// カウント数である。特に不明なる場合は既存DigiTachoでの精度の±6秒、距離分の0.1km
        /// にプラスすることの演算記憶を厳守前提）
        /// </summary>
        /// <param name="type"></param>
        /// <param name="infoList"></param>
        /// <returns></returns>
        public ReturnValue<List<DigiTachoParseData>> AnalysisData(DigiTachoType type, List<EventStartEndInfo> infoList)
        {
            try {
                Log.MethodStart(infoList);

                var parseList = new List<DigiTachoParseData>();
                // Names saved during this call only; SaveDigiTachoFile uses it to skip a second
                // run that maps to a file already saved in this call.
                var saveFileList = new List<string>();
                for (int i = 0; i < infoList.Count(); i++) {
                    var expandData = this.ExpandData(i, infoList[i].StartTime.Time, infoList[i].EndTime.Time + 1, infoList[i].DriveNo);
                    // Runs without speed records are skipped silently; any other failure aborts
                    // and returns no list, and files already written stay on disk.
                    if (expandData.ReturnCode == ErrorCode.NotFoundData) {
                        continue;
                    }
                    else if (expandData.ReturnCode != ErrorCode.None) {
                        Log.TraceLog.Write(String.Format("ExpandData error. ret={0}", expandData.ReturnCode));
                        return expandData.WrapDefalut<List<DigiTachoParseData>>(ErrorCode.ReadFailure);
                    }
                    var measurementDataInfo = expandData.Value;

                    //判読結果情報の生成
                    var parseData = this.CreateDigiTachoParseData(type, measurementDataInfo, infoList[i]);

                    //デジタコデータファイルの保存
                    var ret = this.SaveDigiTachoFile(i, parseData, saveFileList);
                    // ExistsFile means a matching file was already saved in this call, so the run
                    // is neither saved again nor reported.
                    if (ret.ReturnCode == ErrorCode.ExistsFile) {
                        continue;
                    }
                    else if (ret.ReturnCode != ErrorCode.None) {
                        Log.TraceLog.Write(String.Format("SaveDigiTachoFile error. ret={0}", ret.ReturnCode));
                        return ret.WrapDefalut<List<DigiTachoParseData>>(ErrorCode.ReadFailure);
                    }
                    saveFileList.Add(ret.Value);
                    parseData.Path = ret.Value;

                    //保存に成功した場合のみ判断結果に加える
                    parseList.Add(parseData);
                }

                return ReturnValue.Create<List<DigiTachoParseData>>(ErrorCode.None, parseList);
            }
            finally {
                Log.MethodEnd();
            }

        }

        /// <summary>
        /// 時刻情報を含む(西暦下１桁、月、日、時、分
        /// および秒＝再生アプリの時刻情報精度〕＋(0.5 秒＝走行速度記憶の時刻情報精度)
        /// の各情報を整合加工(=6 秒補間〕のうえ加工しながら再生データの記憶をし、
        /// 機器ルに伝送するための記憶をバッファに行う。
        /// （注：＋部分は(秒＋0.5 秒）/0.5秒として
        /// カウント数である。特に不明なる場合は既存DigiTachoでの精度の±6秒、距離分の0.1km
        /// にプラスすることの演算記憶を厳守前提）
        /// </summary>
        /// <param name="type"></param>
        /// <param name="infoList"></param>
        /// <returns></returns>
        public ReturnValue<List<DigiTachoParseData>> AnalysisData(DigiTachoType type, List<EventStartEndInfo> infoList, List<OnlineFolderOperationHeader> onlineFolderOprHeaderList)
        {
            try {
                Log.MethodStart(infoList);

                var parseList = new List<DigiTachoParseData>();
                for (int i = 0; i < infoList.Count(); i++) {
                    var expandData = this.ExpandData(i, infoList[i].StartTime.Time, infoList[i].EndTime.Time + 1, infoList[i].DriveNo);
                    if (expandData.ReturnCode == ErrorCode.NotFoundData) {
                        continue;
                    }
                    else if (expandData.ReturnCode != ErrorCode.None) {
                        Log.TraceLog.Write(String.Format("ExpandData error. ret={0}", expandData.ReturnCode));
                        return expandData.WrapDefalut<List<DigiTachoParseData>>(ErrorCode.ReadFailure);
                    }
                    var measurementDataInfo = expandData.Value;

                    //判読結果情報の生成
                    var parseData = this.CreateDigiTachoParseData(type, measurementDataInfo, infoList[i], onlineFolderOprHeaderList[i]);

                    //デジタコデータファイルの保存
                    var ret = this.SaveDigiTachoFile(i, parseData, saveOnlineFileList);
                    // If the returned name is already in saveOnlineFileList the run is skipped
                    // whatever the return code; only new names are added to the list and the
                    // result.
                    var isSave = false;
                    foreach (var file in saveOnlineFileList) {
                        if(file == ret.Value) {
                            isSave = true;
                        }
                    }
                    if (!isSave && ret.ReturnCode == ErrorCode.ExistsFile) {
                        continue;
                    }
                    else if (!isSave && ret.ReturnCode != ErrorCode.None) {
                        Log.TraceLog.Write(String.Format("SaveDigiTachoFile error. ret={0}", ret.ReturnCode));
                        return ret.WrapDefalut<List<DigiTachoParseData>>(ErrorCode.ReadFailure);
                    }
                    else if(!isSave) {
                        saveOnlineFileList.Add(ret.Value);
                        parseData.Path = ret.Value;

                        //保存に成功した場合のみ判断結果に加える
                        parseList.Add(parseData);
                    }
                }

                return ReturnValue.Create<List<DigiTachoParseData>>(ErrorCode.None, parseList);
            }
            finally {
                Log.MethodEnd();
            }

        }

        /// <summary>
        /// 時刻情報を含む(西暦下１桁、月、日、時、分
        /// および秒＝再生アプリの時刻情報精度〕＋(0.5 秒＝走行速度記憶の時刻情報精度)
        /// の各情報を整合加工(=6 秒補間〕しながら再生データの記憶をする。
        /// （注：＋部分は(秒＋0.5 秒）/0.5秒として
        /// カウント数である。特に不明なる場合は既存DigiTachoでの精度の±6秒、距離分の0.1km
        /// にプラスすることの演算記憶を厳守前提）
        /// </summary>
        /// <param Name="index">データ抽出イベント番号</param>
        /// <param name="startTime">Seconds from 1970, 0.5秒の精度がある</param>
        /// <param name="endTime">Seconds from 1970, 0.5秒の精度がある</param>
        /// <param Name="driveNo">ドライブ番号</param>
        private ReturnValue<MeasurementDataInfo> ExpandData(int index, uint startTime, uint endTime, uint driveNo)
        {
            try {
                Log.MethodStart(index, startTime, endTime, driveNo);

                // A new cursor per call starts with StartTime 0, so ExpandDataSpeed always takes
                // its first-call branch from here.
                ExpandDataInfo expandDataInfo = new ExpandDataInfo();

                //巻き戻りのある時のチェック
                var ret = checkExpandRange(index, startTime, endTime);
                // A window that misses the run comes back as Argument and is reported as
                // ReadFailure, not NotFoundData.
                if (ret.ReturnCode != ErrorCode.None) {
                    Log.TraceLog.Write(String.Format("checkExpandRange error. ret={0}", ret.ReturnCode));
                    return ret.WrapDefalut<MeasurementDataInfo>(ErrorCode.ReadFailure);
                }

                //速度データの抽出
                var result = this.ExpandDataSpeed(index, startTime, endTime, driveNo, expandDataInfo);
                if (result.ReturnCode != ErrorCode.None) {
                    Log.TraceLog.Write(String.Format("ExpandDataSpeed error. ret={0}", result.ReturnCode));
                    return result.WrapDefalut<MeasurementDataInfo>(ErrorCode.ReadFailure);
                }
                // The engine pass below writes into the same buffer and uses the StartPreset the
                // speed pass left in expandDataInfo, so it has to come second.
                MeasurementDataInfo measurementDataInfo = result.Value;

                //渦電流動力データの抽出
                this.ExpandDataEngine(index, startTime, endTime, measurementDataInfo, expandDataInfo);

                //データセットの日時取得
                measurementDataInfo.StartPreset = expandDataInfo.StartPreset.ToDateTimeFromSec05Count();

                // EndTime holds the half-second count just past the last slot, which is why one is
                // subtracted before converting it to the end timestamp.
                measurementDataInfo.Position = expandDataInfo.Position;

                //抽出の開始日時取得
                measurementDataInfo.StartTime = expandDataInfo.StartTime.ToDateTimeFromSec05Count();

                //抽出の終了日時取得
                measurementDataInfo.EndTime = (expandDataInfo.EndTime - 1).ToDateTimeFromSec05Count();

                return ReturnValue.Create<MeasurementDataInfo>(ErrorCode.None, measurementDataInfo);
            }
            finally {
                Log.MethodEnd();
            }

        }

        /// <summary>
        /// Returns Argument when the requested window [startTime, endTime] misses the run's time
        /// span; both values are seconds, compared with the header time after its half-second flag
        /// is masked off.
        /// </summary>
        private ReturnValue<Void> checkExpandRange(int index, uint startTime, uint endTime)
        {
            try {
                Log.MethodStart();

                //endTimeより前にデータがない場合
                if (endTime < (driveNoListSpeed[index].Time.Time & BaseMicro.DigiDataHeadTimeMask) ||
                    (endTime == (driveNoListSpeed[index].Time.Time & BaseMicro.DigiDataHeadTimeMask) &&
                        ((driveNoListSpeed[index].Time.Time & 0x80000000) != 0))) {
                    // The run starts after endTime, or in the same second but half a second later
                    // (flag set), so it holds nothing in range.
                    return ReturnValue.CreateDefault<Void>(ErrorCode.Argument);
                }

                //走行時間を表す秒を取得する
                uint workPos = this.ConvertHeaderTime(driveNoListSpeed[index].Time);
                // diffTime adds up the half-seconds covered by records plus the gaps that header2
                // records open; sectionTime counts record time since the last header2.
                long diffTime = 0;
                long sectionTime = 0;
                int offset = driveNoListSpeed[index].Offset + DigiSpeedHeader1Info.MarshalSize;
                int endOffset = driveNoListSpeed[index].Size + driveNoListSpeed[index].Offset;
                while (offset < endOffset) {
                    //ヘッダ２の時
                    if (IsDataHeader2(this.speedDump, offset)) {

                        DigiSpeedHeader2Info headerInfo =
                           MarshalUtils.ByteArrayToStructure<DigiSpeedHeader2Info>(
                               EndianUtils.ConvertByteOrder<DigiSpeedHeader2Info>(
                                   this.speedDump, offset));

                        uint time = this.ConvertHeaderTime(headerInfo.CreateTime);
                        // A header2 later than the position reached so far adds the gap to
                        // diffTime; an earlier or equal one adds nothing.
                        if (time > (workPos + sectionTime)) {
                            //ヘッダ2間の秒数
                            diffTime += time - (workPos + sectionTime);
                        }

                        workPos = time;
                        sectionTime = 0;

                        offset += DigiSpeedHeader2Info.MarshalSize;

                        continue;
                    }
                    DigiSpeedInfo info = MarshalUtils.ByteArrayToStructure<DigiSpeedInfo>(
                        EndianUtils.ConvertByteOrder<DigiSpeedInfo>(
                            this.speedDump, offset));
                    // The walk ends at the first word that is not a speed record.
                    if ((info.Kind & BaseMicro.DigiDataSpeedMask) != BaseMicro.DigiDataSpeed) {
                        break;
                    }
                    diffTime += info.Count;         //走行データの合計の計算0.5秒精度
                    sectionTime += info.Count;      //ヘッダ２と次のヘッダ２間の計算0.5秒精度

                    offset += DigiSpeedInfo.MarshalSize;
                }

                // The header time still carries its flag bit here. Example: 1000 with no flag and
                // diffTime 5 gives 1002, and the odd remainder sets the flag, so the end is 1002.5
                // seconds.
                long dataEndTime = this.driveNoListSpeed[index].Time.Time + diffTime / 2;
                if (diffTime % 2 != 0) {
                    //最後に半分ののこり
                    //0x80000000のフラグがたっている状況
                    if ((dataEndTime & 0x80000000) != 0) {
                        //フラグを除去して繰り上げる
                        dataEndTime &= BaseMicro.DigiDataHeadTimeMask;
                        // When the flag was already set, two half-seconds make a whole second.
                        // Example: 1000.5 plus 5 half-seconds gives 1002 with the flag, which
                        // becomes 1003 with the flag cleared.
                        dataEndTime++;
                    }  
                    //0x80000000のフラグがたっていない状況
                    else {
                        //0x80000000のフラグを立てる
                        dataEndTime |= 0x80000000;
                    }
                }
                //フラグを除去した値が開始時刻より小さい
                if ((dataEndTime & BaseMicro.DigiDataHeadTimeMask) < startTime) {
                    // The run ends before the requested start, so it is out of range too.
                    return ReturnValue.CreateDefault<Void>(ErrorCode.Argument);
                }

                return ReturnValue.CreateDefault<Void>(ErrorCode.None);
            }
            finally {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 速度データをバッファに展開する
        /// </summary>
        /// <param name="index">解析するドライブインデックス</param>
        /// <param name="startTime">抽出時間開始秒数</param>
        /// <param name="endTime">抽出時間終了秒数</param>
        /// <param name="driveNo">ドライブ番号</param>
        /// <param name="expandDataInfo">展開されたデータ</param>
        private ReturnValue<MeasurementDataInfo> ExpandDataSpeed(int index, uint startTime, uint endTime, uint driveNo, ExpandDataInfo expandDataInfo)
        {
            try {
                Log.MethodStart(index, startTime, endTime, driveNo, expandDataInfo);

                MeasurementDataInfo measurementDataInfo = new MeasurementDataInfo();

                DigiSpeedHeader1Info headerInfo =
                    MarshalUtils.ByteArrayToStructure<DigiSpeedHeader1Info>(
                        EndianUtils.ConvertByteOrder<DigiSpeedHeader1Info>(
                            this.speedDump, driveNoListSpeed[index].Offset));

                uint extractStart = 0;
                uint extractEnd = 0;

                // StartTime 0 marks the first run of an expansion; the else branch continues a
                // previous run from the cursor's EndTime.
                if (expandDataInfo.StartTime == 0) {
                    //初回は開始位置を決める
                    uint headerDay = (headerInfo.CreateTime.Time & BaseMicro.DigiDataHeadTimeMask) / 86400;
                    uint startDay = (startTime & BaseMicro.DigiDataHeadTimeMask) / 86400;
                    // Example: a header on day D+1 with a requested start on day D bases the
                    // buffer on the start, StartTime = start × 2. A header on day D with the start
                    // on D+1 bases it on the header's half-second time.
                    if (headerDay > startDay && startTime != 0) {
                        expandDataInfo.StartTime = (startTime & BaseMicro.DigiDataHeadTimeMask) * 2;
                    }
                    else {
                        expandDataInfo.StartTime = this.ConvertHeaderTime(headerInfo.CreateTime);
                    }
                    expandDataInfo.Position = expandDataInfo.StartTime % 172800;
                    // Same day split as in getDigiSpeedStartEnd: Position is the slot within the
                    // day and StartPreset the day's first half-second.
                    expandDataInfo.StartPreset = expandDataInfo.StartTime - expandDataInfo.Position;
                }
                else {
                    //続きのデータは前回の終了位置から配置する
                    uint headerTime = this.ConvertHeaderTime(headerInfo.CreateTime);
                    // Moves Position by the time between the previous end and this header, capped
                    // at ExpandDataMax.
                    uint nextPosition = expandDataInfo.Position + headerTime - expandDataInfo.EndTime;
                    if (nextPosition > ExpandDataMax) {
                        nextPosition = ExpandDataMax;
                    }
                    // The gap is filled with the last distance; with drive number 0 the position
                    // moves without filling; otherwise the run is returned empty with code None.
                    if (expandDataInfo.EndTime < headerTime) {
                        for (uint pos = expandDataInfo.Position; pos < nextPosition; pos++) {
                            measurementDataInfo.DataList[pos].Distance = expandDataInfo.Distance;
                        }
                        expandDataInfo.Position = nextPosition;
                    }
                    else if (driveNo == 0) {
                        expandDataInfo.Position = nextPosition;
                    }
                    else {
                        Log.TraceLog.Write("データ位置が戻っている");
                        return ReturnValue.Create<MeasurementDataInfo>(ErrorCode.None, measurementDataInfo);
                    }
                }
                // Remembers where this run's own data begins, for trimming below.
                uint firstPosition = expandDataInfo.Position;

                //抽出範囲の位置を求める
                if (startTime != 0) {
                    // Converts the request into slot indices in this buffer. Example: header on
                    // day D, start D+1 10:00 and end D+1 12:00 give dayOffset 172800, extractStart
                    // 172800 + 72000 = 244800 and extractEnd 172800 + 86400 = 259200.
                    uint headerDay = (headerInfo.CreateTime.Time & BaseMicro.DigiDataHeadTimeMask) / 86400;
                    uint startDay = (startTime & BaseMicro.DigiDataHeadTimeMask) / 86400;
                    //バッファはヘッダの日と抽出開始日の早い方から始まるので、抽出開始日までの日数
                    uint dayOffset = startDay > headerDay ? startDay - headerDay : 0;
                    // The day offset is capped at DayMax days, which keeps slot indices inside the
                    // ExpandDataMax buffer.
                    if (dayOffset > DayMax) {
                        dayOffset = DayMax;
                    }
                    if (dayOffset > 0) {
                        dayOffset *= 172800;
                    }
                    else {
                        dayOffset = 0;
                    }
                    uint start05sec = (startTime & BaseMicro.DigiDataHeadTimeMask) * 2;
                    uint end05sec = (endTime & BaseMicro.DigiDataHeadTimeMask) * 2;
                    extractStart = dayOffset + start05sec % 172800;
                    extractEnd = dayOffset + end05sec % 172800;
                    uint days = (end05sec - start05sec) / 172800;
                    // An end past midnight wraps below the start. Example: start 23:00 (slot
                    // 165600) and end 01:00 (slot 7200) on the same header day give days 0, and
                    // extractEnd grows to 7200 + 172800 = 180000.
                    if (days > 0 || extractStart > extractEnd) {
                        extractEnd += (days + 1) * 172800;
                        if (extractEnd >= ExpandDataMax) {
                            extractEnd = ExpandDataMax - 1;
                        }
                    }
                }

                // Interpolation for the first record of the run starts from speed 0.
                expandDataInfo.LastSpeed = 0;

                bool exists = false;
                int offset = driveNoListSpeed[index].Offset + DigiSpeedHeader1Info.MarshalSize;
                int endOffset = driveNoListSpeed[index].Size + driveNoListSpeed[index].Offset;
                // After a header2 the loop goes straight on to read the next word as a record in
                // the same pass; a second header2 right after it fails the kind test and ends the
                // walk.
                while (offset < endOffset) {
                    //ヘッダ２
                    if (IsDataHeader2(this.speedDump, offset)) {

                        DigiSpeedHeader2Info header2Info =
                            MarshalUtils.ByteArrayToStructure<DigiSpeedHeader2Info>(
                                EndianUtils.ConvertByteOrder<DigiSpeedHeader2Info>(
                                    this.speedDump, offset));
                        // Header2 times ahead of the current slot are filled with zero speed
                        // before the next record is placed.
                        this.fillSpeedZero(this.ConvertHeaderTime(header2Info.CreateTime), measurementDataInfo, expandDataInfo);

                        offset += DigiSpeedHeader2Info.MarshalSize;
                    }

                    DigiSpeedInfo info = MarshalUtils.ByteArrayToStructure<DigiSpeedInfo>(
                        EndianUtils.ConvertByteOrder<DigiSpeedInfo>(
                            this.speedDump, offset));
                    if ((info.Kind & BaseMicro.DigiDataSpeedMask) != BaseMicro.DigiDataSpeed) {
                        break;
                    }

                    //データ配置
                    this.DeploySpeed(info, startTime, 0, endTime, 0, expandDataInfo, measurementDataInfo.DataList);
                    // At least one speed record has to be placed, or NotFoundData is returned,
                    // which AnalysisData skips.
                    exists = true;

                    offset += DigiSpeedInfo.MarshalSize;
                }

                // Absolute half-second count just past the last placed slot.
                expandDataInfo.EndTime = expandDataInfo.Position + expandDataInfo.StartPreset;
                if (!exists) {
                    return ReturnValue.CreateDefault<MeasurementDataInfo>(ErrorCode.NotFoundData);
                }

                //抽出範囲外のデータを消去し、距離を抽出開始からの値にする
                if (startTime != 0) {
                    // Slots before extractStart are cleared, and later distances are rebased so
                    // the window starts at distance 0.
                    uint distanceDiff = 0;
                    uint limit = extractStart;
                    if (extractStart > ExpandDataMax) {
                        limit = ExpandDataMax;
                    }
                    uint lastDistance = 0;
                    for (uint pos = firstPosition; pos < limit; pos++) {
                        lastDistance = measurementDataInfo.DataList[pos].Distance;
                        measurementDataInfo.DataList[pos].Speed = 0;
                        measurementDataInfo.DataList[pos].Engine = 0;
                        measurementDataInfo.DataList[pos].Distance = 0;
                    }
                    if (lastDistance > 0) {
                        // Unsigned wraparound: adding 0u - lastDistance subtracts lastDistance
                        // modulo 2^32. Example: lastDistance 350 turns 420 into 70.
                        distanceDiff = 0u - lastDistance;
                    }

                    limit = extractEnd;
                    if (extractEnd > ExpandDataMax) {
                        limit = ExpandDataMax;
                    }
                    // Only slots inside [extractStart, extractEnd) are rebased.
                    for (uint pos = extractStart; pos < limit; pos++) {
                        measurementDataInfo.DataList[pos].Distance += distanceDiff;
                    }

                    for (uint pos = ExpandDataMax + 1; pos < expandDataInfo.Position; pos++) {
                        measurementDataInfo.DataList[pos].Speed = BaseMicro.DigiDataSpeedUnrecorded;
                        measurementDataInfo.DataList[pos].Engine = 0;
                        measurementDataInfo.DataList[pos].Distance = 0;
                    }

                    // If data began before the window, the reported start becomes the requested
                    // start.
                    if (firstPosition < extractStart) {
                        expandDataInfo.StartTime = (startTime & BaseMicro.DigiDataHeadTimeMask) * 2;
                    }
                    // Position, and with it the end time, is cut back to the window end, and the
                    // end time is then capped at the requested end in half-seconds.
                    if (extractEnd < expandDataInfo.Position) {
                        expandDataInfo.Position = extractEnd;
                    }
                    expandDataInfo.EndTime = expandDataInfo.StartPreset + expandDataInfo.Position;
                    if ((endTime & BaseMicro.DigiDataHeadTimeMask) * 2 < expandDataInfo.EndTime) {
                        expandDataInfo.EndTime = (endTime & BaseMicro.DigiDataHeadTimeMask) * 2;
                    }
                }

                //日の終わりまで最後の距離で埋める
                uint endDistance = measurementDataInfo.DataList[expandDataInfo.Position - 1].Distance;
                // Carries the last distance forward to the next day boundary. Example: Position
                // 100000 fills slots 100000 to 172799; a Position that is already a multiple of
                // 172800 fills nothing.
                for (uint pos = expandDataInfo.Position; pos % 172800 != 0; pos++) {
                    measurementDataInfo.DataList[pos].Distance = endDistance;
                }

                return ReturnValue.Create<MeasurementDataInfo>(ErrorCode.None, measurementDataInfo);
            }
            finally {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 省略されているヘッダ２の時間を補う
        /// </summary>
        /// <param name="time"></param>
        /// <param name="measurementDataInfo"></param>
        /// <param name="expandDataInfo">展開されたデータ</param>
        private void fillSpeedZero(uint time, MeasurementDataInfo measurementDataInfo, ExpandDataInfo expandDataInfo)
        {
            try {
                Log.MethodStart(time, measurementDataInfo, expandDataInfo);

                uint number = 0;
                if (time > expandDataInfo.StartPreset + expandDataInfo.Position) {
                    number = time - (expandDataInfo.StartPreset + expandDataInfo.Position);
                }

                var lastDistance = measurementDataInfo.DataList[expandDataInfo.Position - 1].Distance;
                for (int i = 0; i < number; i++) {
                    measurementDataInfo.DataList[expandDataInfo.Position].Speed = 0;
                    measurementDataInfo.DataList[expandDataInfo.Position].Distance = lastDistance;
                    // At the last slot of the buffer the fill stops without advancing Position
                    // further.
                    if (expandDataInfo.Position + 1 >= ExpandDataMax) {
                        break;
                    }
                    expandDataInfo.Position++;
                }
            }
            finally {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 渦電流動力データをバッファに配置する
        /// </summary>
        /// <param name="index">解析するドライブインデックス</param>
        /// <param name="startTime">抽出時間開始秒数</param>
        /// <param name="endTime">抽出時間終了秒数</param>
        /// <param name="measurementDataInfo">データすべて</param>
        /// <param name="expandDataInfo">展開されたデータ</param>
        private void ExpandDataEngine(int index, uint startTime, uint endTime,
            MeasurementDataInfo measurementDataInfo, ExpandDataInfo expandDataInfo)
        {
            try {
                Log.MethodStart(index, startTime, endTime, measurementDataInfo, expandDataInfo);

                expandDataInfo.LastEngine = 0;

                int offset = driveNoListEngine[index].Offset;
                int endOffset = driveNoListEngine[index].Size + driveNoListEngine[index].Offset;
                uint position = 0;
                while (offset < endOffset) {
                    //ヘッダ１
                    if (IsDataHeader1(this.engineDump, offset)) {

                        DigiEngineHeaderInfo headerInfo =
                            MarshalUtils.ByteArrayToStructure<DigiEngineHeaderInfo>(
                                EndianUtils.ConvertByteOrder<DigiEngineHeaderInfo>(
                                    this.engineDump, offset));
                        // Unsigned subtraction: a header earlier than StartPreset wraps to a very
                        // large position, and DeployEngine's buffer check then skips those writes.
                        position = this.ConvertHeaderTime(headerInfo.CreateTime) - expandDataInfo.StartPreset;

                        offset += DigiEngineHeaderInfo.MarshalSize;
                    }

                    //ヘッダ２
                    if (IsDataHeader2(this.engineDump, offset)) {

                        DigiSpeedHeader2Info headerInfo =
                            MarshalUtils.ByteArrayToStructure<DigiSpeedHeader2Info>(
                                EndianUtils.ConvertByteOrder<DigiSpeedHeader2Info>(
                                    this.engineDump, offset));
                        position = this.ConvertHeaderTime(headerInfo.CreateTime) - expandDataInfo.StartPreset;

                        offset += DigiSpeedHeader2Info.MarshalSize;
                    }

                    // Engine records have to start with exactly DigiDataEngine; anything else ends
                    // the run.
                    if (this.engineDump[offset] != BaseMicro.DigiDataEngine) {
                        break;
                    }

                    DigiEngineInfo info = MarshalUtils.ByteArrayToStructure<DigiEngineInfo>(
                        EndianUtils.ConvertByteOrder<DigiEngineInfo>(
                            this.engineDump, offset));

                    //データ配置
                    this.DeployEngine(info, startTime, endTime, ref position, expandDataInfo, measurementDataInfo.DataList);

                    offset += DigiEngineInfo.MarshalSize;
                }
            }
            finally {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// Engine counterpart of DeploySpeed without distance: it interpolates from LastEngine over
        /// Count slots. Example: LastEngine 0, Engine 30, Count 3 give 10, 20, 30. position
        /// advances for every slot, including slots outside the window or buffer.
        /// </summary>
        private void DeployEngine(DigiEngineInfo digiEngineInfo, uint startTime, uint endTime, ref uint position, ExpandDataInfo expandDataInfo, MeasurementData[] dataList)
        {
            uint timeSt = startTime * 2 - expandDataInfo.StartPreset;
            uint timeEd = endTime * 2 - expandDataInfo.StartPreset;
            int engine = digiEngineInfo.Engine;
            int lastEngine = (int)expandDataInfo.LastEngine;
            int engineDiff = engine - lastEngine;
            for (int i = 1; i <= digiEngineInfo.Count; i++) {
                if (position < ExpandDataMax) {
                    // Same window rule as DeploySpeed: a zero startTime writes every slot,
                    // otherwise only slots within [timeSt, timeEd].
                    if (startTime == 0 || timeSt <= position && position <= timeEd) {
                        int workEngine = engine;
                        if (digiEngineInfo.Count > 1 && i < digiEngineInfo.Count) {
                            workEngine = lastEngine + engineDiff * i / digiEngineInfo.Count;
                        }

                        dataList[position].Engine = (ushort)workEngine;
                    }
                }

                position++;
            }

            expandDataInfo.LastEngine = digiEngineInfo.Engine;
        }


        #region デジタコデータファイルの保存

        /// <summary>
        /// Picks the file name for a run and writes the file unless an existing one is reused.
        /// Fields are split on '_': 0 drive number, 1 driver code, 2 ID, 3 car code hash, 4 start,
        /// 5 stop.
        /// </summary>
        private ReturnValue<String> SaveDigiTachoFile(int index, DigiTachoParseData parseData,
                                                      List<String> saveFileList)
        {
            try {
                Log.MethodStart(index, parseData, saveFileList);

                var saveFileName = CreateSaveFilePath(parseData);

                var dupliRet = SearchDuplicateDriveData(saveFileName);
                // An existing file with the same key and an equal or later name is reused: no new
                // file is written, and its name is returned unless this call already saved a
                // matching name, which gives ExistsFile.
                if (dupliRet.ReturnCode == ErrorCode.ExistsFile) {
                    saveFileName = dupliRet.Value;

                    //以前取得した同じドライブ番号情報のファイルの
                    //通し番号を取得して現在保存すべきファイルの通し番号を比較
                    string[] wkNames = Path.GetFileNameWithoutExtension(saveFileName).Split('_');
                    wkNames[3] = "*";
                    string workName = string.Join("_", wkNames);
                    // Wildcards the car code field and drops the last FileNameOneElementLength
                    // characters, leaving a prefix for comparison.
                    string searchFile = workName.Substring(0, workName.Length - Constants.Files.FileNameOneElementLength);
                    searchFile = Path.Combine(Path.GetDirectoryName(saveFileName), searchFile);
                    //車輌コードの"*"は任意の文字列として比較する
                    if (saveFileList.Any(file => Regex.IsMatch(file, "^" + Regex.Escape(searchFile).Replace(@"\*", ".*")))) {
                        return ReturnValue.CreateDefault<string>(ErrorCode.ExistsFile);
                    }
                    return ReturnValue.Create<string>(ErrorCode.None, saveFileName);
                }
                else if (dupliRet.ReturnCode == ErrorCode.Overlap) {
                    var delRet = DeleteAllDuplicateDriveData(saveFileName, saveFileList);
                    if (delRet.ReturnCode != ErrorCode.None) {
                        return delRet.WrapDefalut<string>(ErrorCode.CreateFailure, ErrorCode.ReadFailure);
                    }
                }

                var ret = CreateDigiTachoFile(index, saveFileName);
                if (ret.ReturnCode != ErrorCode.None) {
                    // A failed write removes every file matching the key, including any partial
                    // output.
                    DeleteAllDuplicateDriveData(saveFileName, saveFileList);
                    return ret.WrapDefalut<String>(ErrorCode.ReadFailure);
                }

                return ReturnValue.Create<string>(ErrorCode.None, saveFileName);
            }
            finally {
                Log.MethodEnd();
            }
        }

        private string CreateSaveFilePath(DigiTachoParseData parseData)
        {
            try {
                Log.MethodStart(parseData);

                // Fixed-width uppercase hex fields; Ticks are 100 ns, so dividing by 1000000 gives
                // tenths of a second. No extension is added here; ".sdd" is appended when the file
                // is written or searched.
                string fileName = string.Format(
                    "{0:X10}_{1:X10}_{2:X16}_{3:X10}_{4:X10}_{5:X10}",
                    parseData.DriveNo,
                    parseData.DriverCode,
                    parseData.DigiTachoID,
                    DriveData.GetCarCodeHash(parseData.CarCode),
                    parseData.RecStartTimestamp.Ticks / 1000000,
                    parseData.RecStopTimestamp.Ticks / 1000000);
                return Path.Combine(CreateSaveFolderPath(parseData), fileName);
            }
            finally {
                Log.MethodEnd();
            }
        }

        private string CreateSaveFolderPath(DigiTachoParseData parseData)
        {
            try {
                Log.MethodStart(parseData);

                // Files are grouped in one folder per recording start date under the configured
                // root.
                var folderPath = ConfigData.Settings.Path.RecDataFolderFullPath;
                var startDt = parseData.RecStartTimestamp;
                return Path.Combine(
                    folderPath,
                    startDt.ToString("yyyyMMdd"));
            }
            finally {
                Log.MethodEnd();
            }
        }

        private ReturnValue<string> SearchDuplicateDriveData(string filePath)
        {
            try {
                Log.MethodStart(filePath);

                var result = filePath;
                var errCode = ErrorCode.Overlap;

                string folder = Path.GetDirectoryName(filePath);

                // データ保存先のフォルダが見つからない場合は重複なしで処理を終える
                if (!Directory.Exists(folder)) {
                    return ReturnValue.Create<string>(ErrorCode.None, result);
                }

                // 判読結果ファイル名からドライブ番号をキーでファイル検索
                string[] names = Path.GetFileNameWithoutExtension(filePath).Split('_');
                // The pattern wildcards the car code and stop fields, matching files with the same
                // drive number, driver, ID and start time.
                names[3] = "*";
                names[5] = "*";
                string fileName = string.Join("_", names) + ".sdd";
                string[] paths = Directory.GetFiles(folder, fileName);

                // ドライブ番号での検索結果が見つからない場合は重複なしで処理を終える
                if (paths.Length == 0) {
                    return ReturnValue.Create<string>(ErrorCode.None, result);
                }

                // 判読結果ファイル名から通番を取得
                string[] saveNames = Path.GetFileNameWithoutExtension(filePath).Split('_');
                // With the car code emptied, names compare on the remaining fields, effectively
                // the stop field since the others already match. Example: a found stop 0000000200
                // beats the current 0000000100 and is reused with ExistsFile; if only smaller
                // names are found the result stays Overlap.
                saveNames[3] = string.Empty;
                string numstr = string.Join("_", saveNames);
                foreach (string itemPath in paths) {
                    string[] itemNames = Path.GetFileNameWithoutExtension(itemPath).Split('_');
                    itemNames[3] = string.Empty;
                    string itemNumstr = string.Join("_", itemNames);

                    // 保存先のファイルと見つかった全てのファイルの通番を比較
                    // 大きい値が見つかったら保存先のファイルとして利用する
                    if (numstr.CompareTo(itemNumstr) <= 0) {
                        result = Path.Combine(Path.GetDirectoryName(itemPath),
                                              Path.GetFileNameWithoutExtension(itemPath));
                        numstr = itemNumstr;
                        errCode = ErrorCode.ExistsFile;
                    }
                }

                return ReturnValue.Create<string>(errCode, result);
            }
            finally {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// Deletes every file in the folder whose name starts with the same drive number, driver
        /// code and ID, whatever its car code and later fields are.
        /// </summary>
        private ReturnValue<Void> DeleteAllDuplicateDriveData(string filePath, List<String> saveFileList)
        {
            try {
                Log.MethodStart(filePath, saveFileList);

                string folder = Path.GetDirectoryName(filePath);

                // データ保存先のフォルダが見つからない場合は処理を終える
                if (!Directory.Exists(folder)) {
                    return ReturnValue.CreateDefault<Void>(ErrorCode.None);
                }

                // 判読結果ファイル名からドライブ番号をキーでファイル検索
                string[] names = Path.GetFileNameWithoutExtension(filePath).Split('_');
                names[3] = "*";
                string workName = string.Join("_", names);
                // The trailing element is cut and "*.*" appended, so any extension matches.
                string searchPattern = workName.Substring(0, workName.Length - Constants.Files.FileNameOneElementLength) + "*.*";
                string[] paths = Directory.GetFiles(folder, searchPattern);

                // ドライブ番号での検索結果が見つからない場合は処理を終える
                if (paths.Length == 0) {
                    return ReturnValue.CreateDefault<Void>(ErrorCode.None);
                }

                // 保存済みファイルの削除
                foreach (string itemPath in paths) {
                    try {
                        File.Delete(itemPath);
                    }
                    catch (Exception ex) {
                        Log.ErrorLog.Write(ex);
                        // The first failed delete stops the loop; files already deleted stay
                        // deleted.
                        return ReturnValue.CreateDefault<Void>(ErrorCode.DeleteFailure);
                    }

                    // 保存対象の判読結果ファイルドキュメント情報も破棄する
                    saveFileList.Remove(Path.Combine(Path.GetDirectoryName(itemPath),
                                                     Path.GetFileNameWithoutExtension(itemPath)));
                }

                return ReturnValue.CreateDefault<Void>(ErrorCode.None);
            }
            finally {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 48-byte file header: 8-byte mark, 8 reserved bytes, a 16-byte info entry at offset 16
        /// pointing to the info table, and 16 bytes of 0xFF. The info table itself starts at byte
        /// 48 and is 48 bytes long, three 16-byte entries.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 48)]
        private struct SddFileHeadTable
        {
            public const string MarkText = "HDIGI-D ";
            public const uint CardSaveDataStartAddress = 48;
            public const uint CardSaveDataSize = 48;
            public const int FileInfoByteOffset = 16;
            public static readonly int MarshalSize = Marshal.SizeOf(typeof(SddFileHeadTable));

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Mark;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Reserved1;

            public SddFileInfoTable FileInfo;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Reserved2;

            public static SddFileHeadTable Create(CTime createTime)
            {
                return new SddFileHeadTable() {
                    Mark = Encoding.ASCII.GetBytes(MarkText),
                    Reserved1 = new byte[8],
                    FileInfo = new SddFileInfoTable() {
                        StartAddress = SddFileHeadTable.CardSaveDataStartAddress,
                        Size = SddFileHeadTable.CardSaveDataSize,
                        CreatedAt = createTime,
                    },
                    Reserved2 = new byte[] {
                        0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff,
                        0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff,
                    },
                };
            }
        }

        /// <summary>
        /// One 16-byte table entry; the fields marked BigEndian are stored big-endian and converted
        /// by EndianUtils on write and read. Version is left at its default in every entry built
        /// here.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        private struct SddFileInfoTable
        {
            public static readonly int MarshalSize = Marshal.SizeOf(typeof(SddFileInfoTable));
            [Endian(Endian.BigEndian)]
            public uint StartAddress;

            [Endian(Endian.BigEndian)]
            public uint Size;

            [Endian(Endian.BigEndian)]
            public CTime CreatedAt;

            public byte Version;
        }

        /// <summary>
        /// Positions of the management, speed and engine entries in the info table, in the order
        /// CreateDigiTachoFile writes them.
        /// </summary>
        public static class OriginalFileInfoIndex
        {
            public const int Manage = 0;
            public const int Speed = 1;
            public const int Engine = 2;
        }

        /// <summary>
        /// 判読結果ファイル作成
        /// </summary>
        /// <param name="index"></param>
        /// <param name="filePathNoExt"></param>
        /// <returns></returns>
        private ReturnValue<Void> CreateDigiTachoFile(int index, string filePathNoExt)
        {
            try {
                Log.MethodStart(index, filePathNoExt);

                Directory.CreateDirectory(Path.GetDirectoryName(filePathNoExt));

                // ".sdd"拡張子でファイル作成
                var filePath = filePathNoExt + ".sdd";
                try {
                    // FileMode.Create overwrites any file already at this path.
                    using (FileStream fs = new FileStream(filePath, FileMode.Create)) {
                        // ファイルヘッダの書き出し
                        byte[] buf = MarshalUtils.StructureToByteArray<SddFileHeadTable>(
                            SddFileHeadTable.Create(new CTime(readTimestamp.ToCTime())));

                        // Only the embedded info entry needs byte-order conversion; the rest of
                        // the header is raw byte arrays.
                        EndianUtils.FixByteOrder<SddFileInfoTable>(buf, SddFileHeadTable.FileInfoByteOffset);
                        fs.Write(buf, 0, buf.Length);
                        uint curAddress = (uint)buf.Length;

                        // 以下の情報はファイルを作るごとに固定情報
                        // ファイルインフォの書き込み
                        var fileInfoManage = new SddFileInfoTable() {
                            CreatedAt = this.manageInfo.FormatTime,
                            StartAddress = curAddress,
                            Size = BaseMicro.ManageInfoSize,
                        };
                        // Worked offsets: the management entry starts at 48 (relative to the
                        // table, so file byte 96), and the speed entry at 48 + 0x2000 = 8240.
                        // Those match the bytes written only if manageInfo.ToByteArray() yields
                        // ManageInfoSize bytes.
                        curAddress += fileInfoManage.Size;

                        // A run with Size 0 gets StartAddress 0 and a default time, and no section
                        // bytes are written for it.
                        var speedSize = (uint)driveNoListSpeed[index].Size;
                        var fileInfoSpeed = new SddFileInfoTable() {
                            CreatedAt = 0 < speedSize ? driveNoListSpeed[index].Time : new CTime(),
                            StartAddress = 0 < speedSize ? curAddress : 0,
                            Size = speedSize,
                        };
                        curAddress += fileInfoSpeed.Size;

                        // Relies on LinkSpeedEngine having made engine index match speed index; a
                        // placeholder gives engineSize 0.
                        var engineSize = (uint)driveNoListEngine[index].Size;
                        var fileInfoEngine = new SddFileInfoTable() {
                            CreatedAt = 0 < engineSize ? driveNoListEngine[index].Time : new CTime(),
                            StartAddress = 0 < engineSize ? curAddress : 0,
                            Size = engineSize,
                        };

                        // エンディアンを変換してから書き込む
                        var _manageInfoBuff
                            = MarshalUtils.StructureToByteArray<SddFileInfoTable>(fileInfoManage);
                        var _speedInfoBuff
                            = MarshalUtils.StructureToByteArray<SddFileInfoTable>(fileInfoSpeed);
                        var _engineInfoBuff
                            = MarshalUtils.StructureToByteArray<SddFileInfoTable>(fileInfoEngine);
                        EndianUtils.FixByteOrder<SddFileInfoTable>(_manageInfoBuff, 0);
                        EndianUtils.FixByteOrder<SddFileInfoTable>(_speedInfoBuff, 0);
                        EndianUtils.FixByteOrder<SddFileInfoTable>(_engineInfoBuff, 0);

                        fs.Write(_manageInfoBuff, 0, _manageInfoBuff.Length);
                        fs.Write(_speedInfoBuff, 0, _speedInfoBuff.Length);
                        fs.Write(_engineInfoBuff, 0, _engineInfoBuff.Length);

                        // 管理情報の書き込み
                        var _manageDataBuff = manageInfo.ToByteArray();
                        fs.Write(_manageDataBuff, 0, _manageDataBuff.Length);

                        // ファイルインフォの書き込み
                        // 速度データ
                        if (0 < speedSize) {
                            fs.Write(this.speedDump, driveNoListSpeed[index].Offset, (int)fileInfoSpeed.Size);
                        }
                        // エンジンデタ
                        if (0 < engineSize) {
                            fs.Write(this.engineDump, driveNoListEngine[index].Offset, (int)fileInfoEngine.Size);
                        }
                    }
                }
                catch (Exception e) {
                    Log.ErrorLog.Write(e);
                    return ReturnValue.CreateDefault<Void>(ErrorCode.WriteFailure);
                }

                return ReturnValue.CreateDefault<Void>(ErrorCode.None);
            }
            finally {
                Log.MethodEnd();
            }
        }

        #endregion デジタコデータファイルの保存

        #region デジタコデータ判読結果情報の生成

        /// <summary>
        /// デジタコデータ判読結果情報の生成
        /// </summary>
        private DigiTachoParseData CreateDigiTachoParseData(DigiTachoType type, MeasurementDataInfo measurementDataInfo,
                                                            EventStartEndInfo eventStartEndInfo)
        {
            try {
                Log.MethodStart();

                DigiTachoParseData parseData = new DigiTachoParseData();

                // 計測器種別
                parseData.DigiTachoType = type;

                // 読み取り管理者
                parseData.ReadAdmin = AdminData.LoginAdminData?.Name;

                // 読み取り日時
                parseData.ReadTimestamp = readTimestamp;

                // 運行番号
                parseData.DriveNo = (int)eventStartEndInfo.DriveNo;

                // 運転者コード
                parseData.DriverCode = (int)eventStartEndInfo.DriverCode;

                // デジタコID
                parseData.DigiTachoID = eventStartEndInfo.DigiTachoID;

                // 車載器番号
                parseData.CarCode = DigiTachoUtils.ConvertDigitachoIDToString(parseData.DigiTachoID);

                // 記録開始日時
                parseData.RecStartTimestamp = measurementDataInfo.StartTime;

                // 記録終了日時計測データの終了日時の取得は、渦電流データとサンプリングデータのうち、長い方
                parseData.RecStopTimestamp = eventStartEndInfo.EndTime.ToDateTime();
                if (parseData.RecStopTimestamp < measurementDataInfo.EndTime) {
                    parseData.RecStopTimestamp = measurementDataInfo.EndTime;
                }
                // 記録時間
                if (parseData.RecStartTimestamp <= parseData.RecStopTimestamp) {
                    // Adding 500 ms counts the last half-second slot itself. Example: 10:00:00 to
                    // 10:00:09.5 gives 10 seconds.
                    parseData.RecTimeSpan = parseData.RecStopTimestamp.AddMilliseconds(500) - parseData.RecStartTimestamp;
                }
                else {
                    parseData.RecTimeSpan = new TimeSpan();
                }

                //運転日数
                var numOfData = parseData.RecStopTimestamp.Date - parseData.RecStartTimestamp.Date;
                // Counts calendar days inclusively: a recording on one date gives 1, and 23:00 to
                // 01:00 the next day gives 2.
                parseData.DriveDaySpan = new TimeSpan((int)numOfData.TotalDays + 1, 0, 0, 0);

                // 記録開始走行距離
                parseData.RecStartDistance = (int)eventStartEndInfo.StartDistance;

                // 記録終了走行距離
                parseData.RecStopDistance = (int)eventStartEndInfo.EndDistance;

                // 走行距離
                parseData.DriveDistance = parseData.RecStopDistance - parseData.RecStartDistance;

                // 運転時間
                parseData.DriveTimeSpan = DigiTachoUtils.GetDriveTimeSpan(measurementDataInfo, parseData.RecStartTimestamp, parseData.RecStopTimestamp);

                // 最高速度
                parseData.MaxSpeed = DigiTachoUtils.GetMaxSpeed(measurementDataInfo, parseData.RecStartTimestamp, parseData.RecStopTimestamp).Speed;

                // 最長連続車両動作時間
                DigiTachoUtils.SetMaxDriveTimeSpan(parseData, measurementDataInfo);

                return parseData;
            }
            finally {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 判読データ生成
        /// </summary>
        /// <param name="type"></param>
        /// <param name="measurementDataInfo"></param>
        /// <param name="eventStartEndInfo"></param>
        /// <param name="onlineFolderOprHeader"></param>
        /// <returns></returns>
        private DigiTachoParseData CreateDigiTachoParseData(DigiTachoType type, MeasurementDataInfo measurementDataInfo,
                                                            EventStartEndInfo eventStartEndInfo, OnlineFolderOperationHeader onlineFolderOprHeader)
        {
            try {
                Log.MethodStart();

                DigiTachoParseData parseData = new DigiTachoParseData();

                // 計測器種別
                parseData.DigiTachoType = type;

                // 読み取り管理者
                parseData.ReadAdmin = AdminData.LoginAdminData?.Name;

                // 読み取り日時
                parseData.ReadTimestamp = readTimestamp;

                // 運行番号
                parseData.DriveNo = (int)eventStartEndInfo.DriveNo;

                // 運転者コード
                parseData.DriverCode = (int)eventStartEndInfo.DriverCode;
                // 運転者名
                parseData.DriverName = Encoding.GetEncoding("shift_jis").GetString(onlineFolderOprHeader.DriverName).Trim();

                // デジタコID
                parseData.DigiTachoID = eventStartEndInfo.DigiTachoID;

                // 車載器番号
                parseData.CarCode = DigiTachoUtils.ConvertDigitachoIDToString(parseData.DigiTachoID);

                // 車両番号
                parseData.CarName = Encoding.GetEncoding("shift_jis").GetString(onlineFolderOprHeader.CarName).Trim();
                // 運用エリア
                parseData.AreaName1 = Encoding.GetEncoding("shift_jis").GetString(onlineFolderOprHeader.AreaName).Trim();

                // 記録開始日時
                parseData.RecStartTimestamp = measurementDataInfo.StartTime;

                // 記録終了日時計測データの終了日時の取得は、渦電流データとサンプリングデータのうち、長い方
                parseData.RecStopTimestamp = eventStartEndInfo.EndTime.ToDateTime();
                if (parseData.RecStopTimestamp < measurementDataInfo.EndTime) {
                    parseData.RecStopTimestamp = measurementDataInfo.EndTime;
                }
                // 記録時間
                if (parseData.RecStartTimestamp <= parseData.RecStopTimestamp) {
                    parseData.RecTimeSpan = parseData.RecStopTimestamp.AddMilliseconds(500) - parseData.RecStartTimestamp;
                }
                else {
                    parseData.RecTimeSpan = new TimeSpan();
                }

                //運転日数
                var numOfData = parseData.RecStopTimestamp.Date - parseData.RecStartTimestamp.Date;
                parseData.DriveDaySpan = new TimeSpan((int)numOfData.TotalDays + 1, 0, 0, 0);

                // 記録開始走行距離
                parseData.RecStartDistance = (int)eventStartEndInfo.StartDistance;

                // 記録終了走行距離
                parseData.RecStopDistance = (int)eventStartEndInfo.EndDistance;

                // 走行距離
                parseData.DriveDistance = parseData.RecStopDistance - parseData.RecStartDistance;

                // 運転時間
                parseData.DriveTimeSpan = DigiTachoUtils.GetDriveTimeSpan(measurementDataInfo, parseData.RecStartTimestamp, parseData.RecStopTimestamp);

                // 最高速度
                parseData.MaxSpeed = DigiTachoUtils.GetMaxSpeed(measurementDataInfo, parseData.RecStartTimestamp, parseData.RecStopTimestamp).Speed;

                // 最長連続車両動作時間
                DigiTachoUtils.SetMaxDriveTimeSpan(parseData, measurementDataInfo);

                return parseData;
            }
            finally {
                Log.MethodEnd();
            }
        }

        #endregion デジタコデータ判読結果情報の生成

        #endregion 判読

        #region ファイル読み込み

        /// <summary>
        /// 元ファイルを取得する
        /// </summary>
        /// <returns></returns>
        private ReturnValue<Void> readDigiTachoFile(string fileName)
        {
            try {
                Log.MethodStart(fileName);

                // 指定サイズ分読み込めなかった場合は例外を投げる読み込み処理
                var readSafeFileStream = new Action<FileStream, byte[], int, int>(
                    (fs, array, offset, count) => {
                        var readCount = fs.Read(array, offset, count);
                        if (readCount != count) {
                            throw new IOException(String.Format("Read size error: request byte count was {0}, but FileStream.Read() returns {1} bytes.",
                                                                count, readCount));
                        }
                        return;
                    }
                );

                // 現在位置からファイル終端までに指定サイズ分のデータがない場合は例外を投げる
                var checkRemainLength = new Action<FileStream, long>(
                    (fs, count) => {
                        // Checks before each allocation that the declared size fits in the rest of
                        // the file; sizes of 0 pass.
                        if (count > 0 && count > fs.Length - fs.Position) {
                            throw new IOException(String.Format("Read size error: request byte count was {0}, but remaining file length is {1} bytes.",
                                                                count, fs.Length - fs.Position));
                        }
                        return;
                    }
                );

                try {
                    using (FileStream fs = new FileStream(fileName, FileMode.Open)) {
                        byte[] buf = new byte[SddFileHeadTable.MarshalSize];

                        // ヘッダ部分を取り出す。
                        readSafeFileStream(fs, buf, 0, buf.Length);

                        // Converts the header, then the info entry embedded at offset 16, before
                        // the bytes are marshalled into the struct.
                        EndianUtils.FixByteOrder<SddFileHeadTable>(buf, 0);
                        EndianUtils.FixByteOrder<SddFileInfoTable>(buf, SddFileHeadTable.FileInfoByteOffset);

                        SddFileHeadTable headTable = MarshalUtils.ByteArrayToStructure<SddFileHeadTable>(buf);

                        fs.Seek(headTable.FileInfo.StartAddress, SeekOrigin.Begin);
                        checkRemainLength(fs, headTable.FileInfo.Size);
                        // Entry count is the table size over the 16-byte entry size; a file
                        // written by CreateDigiTachoFile gives 48/16 = 3.
                        var count = (long)headTable.FileInfo.Size / SddFileInfoTable.MarshalSize;
                        SddFileInfoTable[] infoTable = new SddFileInfoTable[count];
                        for (int i = 0; i < count; i++) {
                            byte[] subBuf = new byte[SddFileInfoTable.MarshalSize];
                            readSafeFileStream(fs, subBuf, 0, SddFileInfoTable.MarshalSize);

                            EndianUtils.FixByteOrder<SddFileInfoTable>(subBuf, 0);

                            infoTable[i] = MarshalUtils.ByteArrayToStructure<SddFileInfoTable>(subBuf);
                        }

                        //速度データの情報がない場合はエラー返却
                        if (infoTable.Length <= 1 || infoTable[OriginalFileInfoIndex.Speed].Size < 1) {
                            return ReturnValue.CreateDefault<Void>(ErrorCode.NotFoundData);
                        }

                        readFileInfoList.Clear();

                        ReadFileInfo speed = new ReadFileInfo() {
                            FileName = BaseMicro.FileNameSpeed,
                            StartAddress = infoTable[OriginalFileInfoIndex.Speed].StartAddress,
                            Size = infoTable[OriginalFileInfoIndex.Speed].Size,
                        };
                        readFileInfoList.Add(speed);

                        ReadFileInfo engine = new ReadFileInfo() {
                            FileName = BaseMicro.FileNameEngine,
                            StartAddress = infoTable[OriginalFileInfoIndex.Engine].StartAddress,
                            Size = infoTable[OriginalFileInfoIndex.Engine].Size,
                        };
                        readFileInfoList.Add(engine);

                        // 速度データを取得
                        fs.Seek(headTable.FileInfo.StartAddress + speed.StartAddress, SeekOrigin.Begin);
                        checkRemainLength(fs, speed.Size);
                        speedDump = new byte[speed.Size];
                        readSafeFileStream(fs, speedDump, 0, (int)speed.Size);

                        // エンジンデータを取得
                        fs.Seek(headTable.FileInfo.StartAddress + engine.StartAddress, SeekOrigin.Begin);
                        checkRemainLength(fs, engine.Size);
                        engineDump = new byte[engine.Size];
                        readSafeFileStream(fs, engineDump, 0, (int)engine.Size);
                    }
                }
                catch (Exception e) {
                    Log.ErrorLog.Write(e);
                    return ReturnValue.CreateDefault<Void>(ErrorCode.ReadFailure);
                }

                return ReturnValue.CreateDefault<Void>(ErrorCode.None);
            }
            finally {
                Log.MethodEnd();
            }
        }

        #endregion ファイル読み込み

        #region Static Method

        /// <summary>
        /// Needs four readable bytes at offset; a null array or too short a tail returns false
        /// instead of throwing.
        /// </summary>
        public static bool IsDataHeader1(byte[] data, int offset)
        {
            if (data == null || data.Length < offset + 4) {
                return false;
            }
            return data[offset] == 0xF0 && data[offset + 1] == 0x00;
        }

        /// <summary>
        /// Tests only the low 16 bits, so the upper half of the word (header content) is ignored.
        /// </summary>
        public static bool IsDataHeader1(uint data)
        {
            return (data & BaseMicro.DigiDataHeadMask) == BaseMicro.DigiDataHead1;
        }

        /// <summary>
        /// Same bounds check as IsDataHeader1, with first byte 0xE0 and second byte 0x00.
        /// </summary>
        public static bool IsDataHeader2(byte[] data, int offset)
        {
            if (data == null || data.Length < offset + 4) {
                return false;
            }
            return data[offset] == 0xE0 && data[offset + 1] == 0x00;
        }

        #endregion Static Method

        #endregion public公開メソッド

        #region Original file input

        /// <summary>
        /// 残骸のファイルを削除する。
        /// 例外処理が発生してなどあとに使用する
        /// </summary>
       public void RemainDataCleanUp(ReturnValue<List<DigiTachoParseData>> removeDataList)
        {
            Log.MethodStart();
            
            try {
                if (removeDataList != null) {
                    foreach (var parse in removeDataList.Value) {
                        File.Delete(parse.Path + ".sdd");
                    }
                }
            }
            catch (Exception) {
                throw;
            }
            finally {
                Log.MethodEnd();
            }

        }

        /// <summary>
        /// 残骸のファイルを削除する。
        /// 例外処理が発生してなどあとに使用する
        /// </summary>
        public void RemainDataCleanUp()
        {
            Log.MethodStart();

            try {
                if (saveOnlineFileList != null) {
                    foreach (var filePathNoExt in saveOnlineFileList) {
                        File.Delete(filePathNoExt + ".sdd");
                    }
                }
            }
            catch (Exception) {
                throw;
            }
            finally {
                Log.MethodEnd();
            }

        }

        /// <summary>
        /// Extensionless paths saved by the online AnalysisData overload; the list lives as long as
        /// the instance and is shared by later calls and RemainDataCleanUp().
        /// </summary>
        private List<String> saveOnlineFileList = new List<string>();

        #endregion Original file input
    }
}
