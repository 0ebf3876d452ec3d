/*
 * Reads, erases and initializes a digital tachograph card by opening the given path as a raw file
 * and seeking to fixed byte positions worked out from the layout constants. Each public operation
 * opens the card and reads the management block, then tests its identifier before going on.
 * LoadDigiTachoData stores speedDump, engineDump, manageInfo and readFileInfoList on the instance.
 * EraseDriveData erases only the ranges listed in readFileInfoList, so it depends on an earlier
 * load on the same instance. CreateTimeSetting and InitializeCard erase the data area before
 * writing DATE_CFG or the management block, and card I/O exceptions become ErrorCode results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace TaltaNia
{
    //--------------------------------------------------------------
    // オフラインデジ（デジタコカード）処理クラス
    //--------------------------------------------------------------
    /// <summary>
    /// デジタコカード（SDカード）の読み書きを行います。
    /// カードは渡されたパス（ドライブ、ブロックデバイスまたはカードイメージファイル）を
    /// ファイルとして開き、カード上のバイト位置を指定して読み書きします。
    /// </summary>
    public class OfflineMicro : BaseMicro
    {
        #region カードレイアウト

        // カード上の配置はここだけで定義する。
        //   ManageInfoAddr（0x80000）から ManageInfoSize（0x2000）バイト : 管理情報
        //   その直後（FileAreaAddr = 0x82000）からファイル領域。各ファイルの開始位置は
        //   BaseMicro の *AddrStart（ファイル領域先頭からの相対位置）。
        //     DIGI_SPDDAT.DAT : SpeedAddrStart から SpeedDatSize バイト（速度データ）
        //     DIGI_ENGDAT.DAT : EngineAddrStart から EngineDatSize バイト（エンジンデータ）
        //     DATE_CFG.009    : DateCfgAddrStart から DateCfgSize バイト（時刻設定）
        //     TEST_TST.DAT    : TestTstAddrStart から TestTstAddrEnd まで（1セクタ）
        //   EraseSize は FileAreaAddr + DateCfgAddrStart（DATE_CFGのカード上の位置）に等しく、
        //   消去はファイル領域の先頭から EraseSize まで（速度・エンジンの両ファイル）を対象とする。
        //   未記録の領域は0xFF（DigiDataNone）で埋められている。

        /// <summary>
        /// ファイル領域の先頭アドレス（管理情報の直後）
        /// </summary>
        private const uint FileAreaAddr = ManageInfoAddr + ManageInfoSize;

        /// <summary>
        /// 管理情報内のファイル情報テーブルの位置（管理情報先頭からのオフセット）
        /// </summary>
        private const int FileInfoTableOffset = 32;

        /// <summary>
        /// 運転者コード未設定（消去状態）
        /// </summary>
        private const uint DriverCodeUnset = 0xFFFFFFFF;

        /// <summary>
        /// 一度に読み書きするサイズ（セクタの倍数）
        /// </summary>
        private const int AccessUnitSize = 0x100000;

        /// <summary>
        /// カード上のファイル領域
        /// </summary>
        private class CardArea
        {
            /// <summary>ファイル名（拡張子なし）</summary>
            public string FileName { get; private set; }

            /// <summary>拡張子</summary>
            public string Extension { get; private set; }

            /// <summary>ファイル領域先頭からの開始位置</summary>
            public uint StartAddress { get; private set; }

            /// <summary>サイズ（バイト）</summary>
            public uint Size { get; private set; }

            /// <summary>カード上のアドレス</summary>
            public long Address
            {
                // The cast to long comes before the addition, so two large uint values cannot wrap
                // around.
                get { return (long)FileAreaAddr + StartAddress; }
            }

            /// <summary>
            /// StartAddress is relative to the file area; Address adds FileAreaAddr to give the
            /// absolute card position.
            /// </summary>
            public CardArea(string fileName, string extension, uint startAddress, uint size)
            {
                FileName = fileName;
                Extension = extension;
                StartAddress = startAddress;
                Size = size;
            }
        }

        /// <summary>速度データファイル</summary>
        private static readonly CardArea SpeedArea = new CardArea(BaseNameSpeed, ExtensionNameDat, SpeedAddrStart, SpeedDatSize);

        /// <summary>エンジンデータファイル</summary>
        private static readonly CardArea EngineArea = new CardArea(BaseNameEngine, ExtensionNameDat, EngineAddrStart, EngineDatSize);

        /// <summary>時刻設定ファイル</summary>
        private static readonly CardArea DateCfgArea = new CardArea(BaseNameDateCfg, ExtensionNameSet, DateCfgAddrStart, DateCfgSize);

        /// <summary>テストファイル</summary>
        private static readonly CardArea TestTstArea = new CardArea(BaseNameTestTst, ExtensionNameDat, TestTstAddrStart, TestTstAddrEnd - TestTstAddrStart + 1);

        /// <summary>管理情報のファイル情報テーブルに登録するファイル（登録順）</summary>
        private static readonly CardArea[] CardAreas = new CardArea[] { SpeedArea, EngineArea, DateCfgArea, TestTstArea };

        /// <summary>
        /// 管理情報の先頭部（32バイト）
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 32)]
        private struct CardManageHeader
        {
            /// <summary>
            /// Computed once from the marshalled layout; the StructLayout Size of 32 makes this at
            /// least 32 bytes.
            /// </summary>
            public static readonly int MarshalSize = Marshal.SizeOf(typeof(CardManageHeader));

            /// <summary>カード識別子（CardDiscernment）</summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Discernment;

            /// <summary>フォーマット（カード初期化）日時</summary>
            [Endian(Endian.BigEndian)]
            public CTime FormatTime;

            /// <summary>運転者コード（DriverCodeUnsetは未設定）</summary>
            [Endian(Endian.BigEndian)]
            public uint DriverCode;

            /// <summary>
            /// createManageInfo fills these 16 bytes with 0xFF, so they match the erased state of
            /// the rest of the block.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Reserved;
        }

        /// <summary>
        /// 管理情報のファイル情報（32バイト、CardFileInfoCount件）
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 32)]
        private struct CardFileInfoTable
        {
            /// <summary>
            /// Used as the stride between table entries: 16 + 4 + 4 + 8 = 32 bytes per entry.
            /// </summary>
            public static readonly int MarshalSize = Marshal.SizeOf(typeof(CardFileInfoTable));

            /// <summary>ファイル名（"名前.拡張子"、ASCII、0x00埋め）</summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] FileName;

            /// <summary>ファイル領域先頭からの開始位置</summary>
            [Endian(Endian.BigEndian)]
            public uint StartAddress;

            /// <summary>サイズ（バイト）</summary>
            [Endian(Endian.BigEndian)]
            public uint Size;

            /// <summary>
            /// Filled with 0xFF by createManageInfo.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Reserved;
        }

        #endregion カードレイアウト

        /// <summary>
        /// Instance state lives in BaseMicro and is filled by LoadDigiTachoData.
        /// </summary>
        public OfflineMicro() : base()
        {
        }

        #region 公開メソッド

        /// <summary>
        /// デジタコカードを読み込み、運行ごとに判読・保存します。
        /// </summary>
        /// <param name="drive">カードのドライブ名（パス）</param>
        /// <returns>
        /// None:正常、NotFoundData:運行データなし、OverLimit:運行数が表示上限超過、
        /// NotMatching:デジタコカードではない、ReadFailure他:読み取り失敗
        /// </returns>
        public ReturnValue<DigiTachoParseDataInfo> LoadDigiTachoData(string drive)
        {
            try
            {
                Log.MethodStart(drive);

                //読取開始前のタイムスタンプ情報の記録
                readTimestamp = DateTime.Now;

                // Clears the dumps and the read list first, so data from an earlier card cannot
                // reach the analysis or a later EraseDriveData if this load fails.
                SpeedDumpInit();
                engineDump = null;
                readFileInfoList.Clear();

                try
                {
                    // Opened read-only; reading never changes the card.
                    using (FileStream fs = openCard(drive, false))
                    {
                        // 管理情報の読み込み
                        byte[] manage = readManageInfo(fs);
                        // readManageInfo returns null on a short card, and that counts as not a
                        // tachograph card.
                        if (!isDigiTachoCard(manage))
                        {
                            Log.TraceLog.Write("デジタコカードではない。");
                            return ReturnValue.CreateDefault<DigiTachoParseDataInfo>(ErrorCode.NotMatching);
                        }
                        // Keeps the whole raw block as well as the decoded format time.
                        manageInfo = new ManageInfo()
                        {
                            FormatTime = getManageHeader(manage).FormatTime,
                            Data = manage,
                        };

                        // 速度データ、エンジンデータの読み込み
                        speedDump = readArea(fs, SpeedArea);
                        // The speed area is read before this line, so if the engine read throws,
                        // speedDump is already set and engineDump stays null.
                        engineDump = readArea(fs, EngineArea);
                    }
                }
                catch (Exception e)
                {
                    Log.ErrorLog.Write(e);
                    // Any failure while opening or reading is reported as ReadFailure; the read
                    // list is still empty at this point.
                    return ReturnValue.CreateDefault<DigiTachoParseDataInfo>(ErrorCode.ReadFailure);
                }

                // Sizes are the lengths actually read. readArea can stop early at the end-of-data
                // marker, so a later erase covers only what was read, not the whole area.
                readFileInfoList.Add(new ReadFileInfo()
                {
                    FileName = SpeedArea.FileName,
                    StartAddress = SpeedArea.StartAddress,
                    Size = (uint)speedDump.Length,
                });
                readFileInfoList.Add(new ReadFileInfo()
                {
                    FileName = EngineArea.FileName,
                    StartAddress = EngineArea.StartAddress,
                    Size = (uint)engineDump.Length,
                });

                // 運行データが記録されていない
                if (!existsDriveData(speedDump))
                {
                    // Only the speed dump is searched for a header 1. When engine data exists
                    // without speed data, the result is NotFoundData.
                    Log.TraceLog.Write("運行データが記録されていない。");
                    return ReturnValue.CreateDefault<DigiTachoParseDataInfo>(ErrorCode.NotFoundData);
                }

                // The event list built here is the input for AnalysisData below, and an error from
                // either step is passed back unchanged.
                ReturnValue<List<EventStartEndInfo>> eventRet = CreateEvent();
                if (eventRet.ReturnCode != ErrorCode.None)
                {
                    Log.TraceLog.Write(string.Format("CreateEvent error. ret={0}", eventRet.ReturnCode));
                    return eventRet.WrapDefalut<DigiTachoParseDataInfo>();
                }

                // デジ解析
                ReturnValue<List<DigiTachoParseData>> anaRet = AnalysisData(DigiTachoType.OfflineMicro, eventRet.Value);
                if (anaRet.ReturnCode != ErrorCode.None)
                {
                    Log.TraceLog.Write(string.Format("AnalysisData error. ret={0}", anaRet.ReturnCode));
                    return anaRet.WrapDefalut<DigiTachoParseDataInfo>();
                }

                // An analysis that succeeds with no trips is still reported as NotFoundData rather
                // than as an empty success.
                if (anaRet.Value.Count == 0)
                {
                    return ReturnValue.CreateDefault<DigiTachoParseDataInfo>(ErrorCode.NotFoundData);
                }

                return ReturnValue.Create(ErrorCode.None, new DigiTachoParseDataInfo() { DataList = anaRet.Value, DriveName = drive });
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 読み込んだ運行データをカードから消去します。
        /// LoadDigiTachoDataで読み込んだ範囲（速度・エンジン）を0xFFで埋めます。
        /// </summary>
        /// <param name="drive">カードのドライブ名（パス）</param>
        /// <returns>None:正常、NotMatching:デジタコカードではない、DeleteFailure:消去失敗</returns>
        public ReturnValue<Void> EraseDriveData(string drive)
        {
            try
            {
                Log.MethodStart(drive);

                try
                {
                    // Opened read/write; the identifier check below runs before anything is
                    // written.
                    using (FileStream fs = openCard(drive, true))
                    {
                        // Rechecks the card now at the path before any write, so a medium without
                        // the identifier is left untouched.
                        if (!isDigiTachoCard(readManageInfo(fs)))
                        {
                            Log.TraceLog.Write("デジタコカードではない。");
                            return ReturnValue.CreateDefault<Void>(ErrorCode.NotMatching);
                        }

                        // If no load has filled readFileInfoList on this instance, the loop erases
                        // nothing and the method returns None.
                        foreach (ReadFileInfo info in readFileInfoList)
                        {
                            // The names in the list come from SpeedArea and EngineArea, so a match
                            // exists. If First found none it would throw, and that becomes
                            // DeleteFailure.
                            CardArea area = CardAreas.First(x => x.FileName == info.FileName);
                            // Erases from the area's absolute card address for the byte count
                            // recorded at load time.
                            eraseArea(fs, area.Address, info.Size);
                        }
                        // Pushes buffered writes to the card before the stream is closed.
                        fs.Flush();
                    }
                }
                catch (Exception e)
                {
                    Log.ErrorLog.Write(e);
                    return ReturnValue.CreateDefault<Void>(ErrorCode.DeleteFailure);
                }

                return ReturnValue.CreateDefault<Void>(ErrorCode.None);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 時刻設定カードを作成します。
        /// 運行データ領域を消去し、DATE_CFGにリセット時刻（C時間、ビッグエンディアン）を書き込みます。
        /// デジタコカードでない媒体には運転者未設定の管理情報を書き込みます。
        /// </summary>
        /// <param name="drive">カードのドライブ名（パス）</param>
        /// <param name="resetTimestamp">リセット時刻</param>
        /// <returns>
        /// None:正常、Argument:時刻がデジタコの基準日時より前、OverLimit:時刻がデジタコの最大日時より後、
        /// ExistsFile:運行データが記録されている、WriteFailure:書き込み失敗
        /// </returns>
        public ReturnValue<Void> CreateTimeSetting(string drive, DateTime resetTimestamp)
        {
            try
            {
                Log.MethodStart(drive, resetTimestamp);

                // Times before the device's base date cannot be encoded, so they are rejected
                // before the card is opened.
                if (resetTimestamp < Constants.Times.DeviceDefaultTimeStamp)
                {
                    return ReturnValue.CreateDefault<Void>(ErrorCode.Argument);
                }
                // The upper bound is checked the same way; neither check touches the card.
                if (Constants.Times.DeviceMaxTimeStamp < resetTimestamp)
                {
                    return ReturnValue.CreateDefault<Void>(ErrorCode.OverLimit);
                }

                try
                {
                    using (FileStream fs = openCard(drive, true))
                    {
                        byte[] manage = readManageInfo(fs);
                        // An existing card is kept as it is unless it holds unread trips; any
                        // other medium gets a new management block.
                        if (isDigiTachoCard(manage))
                        {
                            // 未読み取りの運行データがある場合は作成しない
                            if (existsRecordedData(fs))
                            {
                                Log.TraceLog.Write("運行データが記録されている。");
                                return ReturnValue.CreateDefault<Void>(ErrorCode.ExistsFile);
                            }
                        }
                        else
                        {
                            // A medium without the identifier becomes a card with no driver
                            // (DriverCodeUnset) before its data area is erased.
                            manage = createManageInfo(DriverCodeUnset);
                            writeAt(fs, ManageInfoAddr, manage);
                        }

                        // 運行データ領域の消去
                        eraseArea(fs, FileAreaAddr, EraseSize - FileAreaAddr);

                        // 時刻設定の書き込み（C時間4バイト、残りは0xFF）
                        byte[] dateCfg = Enumerable.Repeat((byte)0xFF, (int)DateCfgArea.Size).ToArray();
                        // GetBytes uses the host's byte order. On a little-endian host, the
                        // Reverse below yields the big-endian order that the summary specifies.
                        byte[] time = BitConverter.GetBytes(resetTimestamp.ToCTime());
                        Array.Reverse(time);
                        // The time bytes go at the start of the buffer; the rest of
                        // DateCfgArea.Size stays 0xFF.
                        Array.Copy(time, dateCfg, time.Length);
                        // DATE_CFG lies outside the erase range, which ends at DateCfgAddrStart,
                        // so writing it after the erase is not undone.
                        writeAt(fs, DateCfgArea.Address, dateCfg);
                        // Flushes both the erase and the DATE_CFG write before the stream closes.
                        fs.Flush();
                    }
                }
                catch (Exception e)
                {
                    Log.ErrorLog.Write(e);
                    return ReturnValue.CreateDefault<Void>(ErrorCode.WriteFailure);
                }

                return ReturnValue.CreateDefault<Void>(ErrorCode.None);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// カードをデジタコカードに初期化します。
        /// 運行データ領域を消去し、運転者コードを含む管理情報を書き込みます。
        /// </summary>
        /// <param name="drive">カードのドライブ名（パス）</param>
        /// <param name="driverCode">運転者コード</param>
        /// <returns>
        /// None:正常、Argument:運転者コードが範囲外、ExistsFile:運行データが記録されている、
        /// NotMatching:書き込んだ管理情報が読み返せない、WriteFailure:書き込み失敗
        /// </returns>
        public ReturnValue<Void> InitializeCard(string drive, int driverCode)
        {
            try
            {
                Log.MethodStart(drive, driverCode);

                // Rejected before the card is opened, so a bad code leaves the card unchanged.
                if (!CrewData.CheckCodeRange(driverCode))
                {
                    return ReturnValue.CreateDefault<Void>(ErrorCode.Argument);
                }

                try
                {
                    // Unlike CreateTimeSetting, a medium without the identifier is not rejected
                    // here; it is initialized.
                    using (FileStream fs = openCard(drive, true))
                    {
                        // 未読み取りの運行データがある場合は初期化しない
                        if (isDigiTachoCard(readManageInfo(fs)) && existsRecordedData(fs))
                        {
                            // Reached only when the identifier is present and the speed or engine
                            // area holds a header 1; the card is not modified.
                            Log.TraceLog.Write("運行データが記録されている。");
                            return ReturnValue.CreateDefault<Void>(ErrorCode.ExistsFile);
                        }

                        // 運行データ領域の消去
                        eraseArea(fs, FileAreaAddr, EraseSize - FileAreaAddr);

                        // 管理情報の書き込み
                        byte[] manage = createManageInfo((uint)driverCode);
                        // The management block is written after the erase, so a failure during the
                        // erase leaves the old block in place.
                        writeAt(fs, ManageInfoAddr, manage);
                        fs.Flush();

                        // 書き込んだ管理情報の確認
                        byte[] check = readManageInfo(fs);
                        // Rereads the full ManageInfoSize bytes and compares every byte. A short
                        // read gives null and is reported as NotMatching, not WriteFailure.
                        if (check == null || !check.SequenceEqual(manage))
                        {
                            Log.TraceLog.Write("管理情報が書き込んだ内容と一致しない。");
                            return ReturnValue.CreateDefault<Void>(ErrorCode.NotMatching);
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.ErrorLog.Write(e);
                    return ReturnValue.CreateDefault<Void>(ErrorCode.WriteFailure);
                }

                return ReturnValue.CreateDefault<Void>(ErrorCode.None);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// デジタコカードが挿入されているかチェックします。
        /// </summary>
        /// <param name="drive">カードのドライブ名（パス）</param>
        /// <returns>None:デジタコカード、NotFoundData:カードなし（開けない）、NotMatching:デジタコカードではない</returns>
        public static ReturnValue<Void> CheckCardInsertion(string drive)
        {
            // Static: it uses only the card and no instance state.
            try
            {
                Log.MethodStart(drive);

                byte[] manage;
                try
                {
                    using (FileStream fs = openCard(drive, false))
                    {
                        manage = readManageInfo(fs);
                    }
                }
                catch (Exception e)
                {
                    Log.ErrorLog.Write(e);
                    // An open or read exception is taken to mean no card is present, so it is
                    // reported as NotFoundData rather than ReadFailure.
                    return ReturnValue.CreateDefault<Void>(ErrorCode.NotFoundData);
                }

                if (!isDigiTachoCard(manage))
                {
                    return ReturnValue.CreateDefault<Void>(ErrorCode.NotMatching);
                }

                return ReturnValue.CreateDefault<Void>(ErrorCode.None);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// カードに設定されている運転者コードを取得します。
        /// </summary>
        /// <param name="drive">カードのドライブ名（パス）</param>
        /// <returns>
        /// None:運転者コード、NotFoundData:運転者未設定、NotMatching:デジタコカードではない、
        /// ReadFailure:読み取り失敗（None以外の値はConstants.UnsetCode）
        /// </returns>
        public ReturnValue<int> GetDriverCode(string drive)
        {
            try
            {
                Log.MethodStart(drive);

                byte[] manage;
                try
                {
                    using (FileStream fs = openCard(drive, false))
                    {
                        manage = readManageInfo(fs);
                    }
                }
                catch (Exception e)
                {
                    Log.ErrorLog.Write(e);
                    // Every non-None result carries Constants.UnsetCode as its value.
                    return ReturnValue.Create(ErrorCode.ReadFailure, Constants.UnsetCode);
                }

                if (!isDigiTachoCard(manage))
                {
                    return ReturnValue.Create(ErrorCode.NotMatching, Constants.UnsetCode);
                }

                uint driverCode = getManageHeader(manage).DriverCode;
                // The erased value 0xFFFFFFFF means no driver. Any other value that CheckCodeRange
                // rejects after the int cast is treated as unset too.
                if (driverCode == DriverCodeUnset || !CrewData.CheckCodeRange((int)driverCode))
                {
                    return ReturnValue.Create(ErrorCode.NotFoundData, Constants.UnsetCode);
                }

                return ReturnValue.Create(ErrorCode.None, (int)driverCode);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        #endregion 公開メソッド

        #region カードアクセス

        /// <summary>
        /// カードを開きます。
        /// </summary>
        /// <param name="drive">カードのドライブ名（パス）</param>
        /// <param name="write">書き込む場合true</param>
        private static FileStream openCard(string drive, bool write)
        {
            try
            {
                Log.MethodStart(drive, write);

                // FileMode.Open throws if the path does not exist. FileShare.ReadWrite lets other
                // handles to the same card stay open.
                return new FileStream(drive, FileMode.Open, write ? FileAccess.ReadWrite : FileAccess.Read, FileShare.ReadWrite);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// カードの指定位置から読み込みます。
        /// </summary>
        /// <returns>読み込めたバイト数（カードの終端で短くなる）</returns>
        private static int readAt(FileStream fs, long address, byte[] buf, int count)
        {
            try
            {
                Log.MethodStart(address, count);

                // Read may return fewer bytes than asked for, so it is called repeatedly until
                // count bytes are read or it returns 0 at the end of the card.
                fs.Seek(address, SeekOrigin.Begin);
                int total = 0;
                while (total < count)
                {
                    int read = fs.Read(buf, total, count - total);
                    if (read == 0)
                    {
                        // A 0 return means end of file; the shorter total tells the caller where
                        // the card ends.
                        break;
                    }
                    total += read;
                }
                return total;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// カードの指定位置に書き込みます。
        /// </summary>
        private static void writeAt(FileStream fs, long address, byte[] buf)
        {
            try
            {
                // One Write call covers the whole buffer, starting at the absolute address.
                Log.MethodStart(address, buf.Length);

                fs.Seek(address, SeekOrigin.Begin);
                fs.Write(buf, 0, buf.Length);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// カードの指定範囲を0xFF（未記録）で埋めます。
        /// </summary>
        private static void eraseArea(FileStream fs, long address, long size)
        {
            try
            {
                Log.MethodStart(address, size);

                // One 0xFF buffer of AccessUnitSize is reused for every chunk. For example, a size
                // of 0x250000 is written as 0x100000, 0x100000, then 0x50000.
                byte[] buf = Enumerable.Repeat((byte)0xFF, AccessUnitSize).ToArray();
                fs.Seek(address, SeekOrigin.Begin);
                while (size > 0)
                {
                    // The last chunk is cut to what remains; a size of zero or less writes
                    // nothing.
                    int count = (int)Math.Min(size, buf.Length);
                    fs.Write(buf, 0, count);
                    size -= count;
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 管理情報を読み込みます。
        /// </summary>
        /// <returns>管理情報（ManageInfoSizeバイト）、読み込めない場合はnull</returns>
        private static byte[] readManageInfo(FileStream fs)
        {
            try
            {
                Log.MethodStart();

                byte[] buf = new byte[ManageInfoSize];
                // Any short read, such as a card smaller than ManageInfoAddr + ManageInfoSize,
                // gives null; callers treat null as not a card.
                if (readAt(fs, ManageInfoAddr, buf, buf.Length) != buf.Length)
                {
                    return null;
                }
                return buf;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// デジタコカードの管理情報か（先頭がCardDiscernment）判定します。
        /// </summary>
        private static bool isDigiTachoCard(byte[] manage)
        {
            try
            {
                Log.MethodStart();

                // Only the first CardDiscernment.Length bytes are decoded as ASCII and compared
                // with the identifier string.
                return manage != null && Encoding.ASCII.GetString(manage, 0, CardDiscernment.Length) == CardDiscernment;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 管理情報の先頭部を取り出します。
        /// </summary>
        private static CardManageHeader getManageHeader(byte[] manage)
        {
            try
            {
                Log.MethodStart();

                // The byte order is converted first, then the first bytes of the block are
                // marshalled into the header struct.
                return MarshalUtils.ByteArrayToStructure<CardManageHeader>(
                    EndianUtils.ConvertByteOrder<CardManageHeader>(manage, 0));
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 初期化用の管理情報を作成します（フォーマット日時は現在時刻）。
        /// 未使用部分は0xFFです。
        /// </summary>
        /// <param name="driverCode">運転者コード</param>
        private static byte[] createManageInfo(uint driverCode)
        {
            try
            {
                Log.MethodStart(driverCode);

                // Starting from all 0xFF makes table slots and space beyond the four entries read
                // as unrecorded.
                byte[] manage = Enumerable.Repeat((byte)0xFF, (int)ManageInfoSize).ToArray();

                // 先頭部
                var header = new CardManageHeader()
                {
                    Discernment = Encoding.ASCII.GetBytes(CardDiscernment),
                    FormatTime = new CTime(DateTime.Now.ToCTime()),
                    DriverCode = driverCode,
                    Reserved = Enumerable.Repeat((byte)0xFF, 16).ToArray(),
                };
                // The struct is marshalled in host order; FixByteOrder then adjusts the fields
                // marked BigEndian before the bytes are copied in.
                byte[] headerBuf = MarshalUtils.StructureToByteArray(header);
                EndianUtils.FixByteOrder<CardManageHeader>(headerBuf, 0);
                // The header occupies the bytes before FileInfoTableOffset.
                Array.Copy(headerBuf, 0, manage, 0, headerBuf.Length);

                // ファイル情報テーブル
                for (int i = 0; i < CardAreas.Length; i++)
                {
                    // The name field is 16 bytes padded with 0x00. "name.ext" must fit in 16 ASCII
                    // bytes, or Array.Copy throws.
                    byte[] name = new byte[16];
                    byte[] nameText = Encoding.ASCII.GetBytes(CardAreas[i].FileName + "." + CardAreas[i].Extension);
                    Array.Copy(nameText, name, nameText.Length);

                    var info = new CardFileInfoTable()
                    {
                        FileName = name,
                        StartAddress = CardAreas[i].StartAddress,
                        Size = CardAreas[i].Size,
                        Reserved = Enumerable.Repeat((byte)0xFF, 8).ToArray(),
                    };
                    byte[] infoBuf = MarshalUtils.StructureToByteArray(info);
                    EndianUtils.FixByteOrder<CardFileInfoTable>(infoBuf, 0);
                    // Entries follow the header in CardAreas order: entry 0 at offset 32 and entry
                    // 3 at 32 + 3 × 32 = 128.
                    Array.Copy(infoBuf, 0, manage, FileInfoTableOffset + i * CardFileInfoTable.MarshalSize, infoBuf.Length);
                }

                return manage;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// ファイル領域を先頭から読み込みます。
        /// 全て0xFFのセクタの次のセクタの先頭4バイトが0xFFFFFFFFならそこで記録が終わっているので、
        /// そのセクタまでで読み込みを終えます（BaseMicroの解析もそこで終了する）。
        /// カードの終端で足りない分は0xFFでセクタ単位に埋めます。
        /// </summary>
        private static byte[] readArea(FileStream fs, CardArea area)
        {
            try
            {
                Log.MethodStart(area.FileName);

                using (MemoryStream result = new MemoryStream())
                {
                    // Reads in AccessUnitSize chunks. blankSector carries across chunks, so an end
                    // marker in the first sector of the next chunk is still found.
                    byte[] buf = new byte[AccessUnitSize];
                    long offset = 0;
                    bool blankSector = false;
                    while (offset < area.Size)
                    {
                        int count = (int)Math.Min(buf.Length, area.Size - offset);
                        int read = readAt(fs, area.Address + offset, buf, count);
                        // A short read means the card ended inside the area.
                        bool end = read < count;
                        if (end)
                        {
                            // Rounds the bytes read up to whole sectors and pads with 0xFF. For
                            // example, 2.5 sectors read become 3 sectors, the last half filled
                            // with 0xFF.
                            int fill = (read + SectorSize - 1) / SectorSize * SectorSize;
                            for (int i = read; i < fill; i++)
                            {
                                buf[i] = 0xFF;
                            }
                            count = fill;
                        }

                        for (int sector = 0; sector < count; sector += SectorSize)
                        {
                            // The data ends when the previous sector was all 0xFF and this
                            // sector's first four bytes equal DigiDataNone. Output then stops at
                            // the end of this sector, so the marker sector is included.
                            if (blankSector && BitConverter.ToUInt32(buf, sector) == DigiDataNone)
                            {
                                // Writes this chunk from its start up to the end of the marker
                                // sector; earlier chunks are already in result.
                                result.Write(buf, 0, sector + SectorSize);
                                return result.ToArray();
                            }
                            // Set to true, then cleared at the first byte that is not 0xFF, so it
                            // records whether this sector is entirely blank.
                            blankSector = true;
                            for (int i = sector; i < sector + SectorSize; i++)
                            {
                                if (buf[i] != 0xFF)
                                {
                                    blankSector = false;
                                    break;
                                }
                            }
                        }

                        // A whole chunk with no end marker is appended in full and reading goes on
                        // at the next offset.
                        result.Write(buf, 0, count);
                        offset += count;
                        if (end)
                        {
                            // After a padded short read there is nothing more on the card to read.
                            break;
                        }
                    }
                    // Reached when the whole area was read, or the card ended, without finding the
                    // end marker.
                    return result.ToArray();
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 読み込んだデータに運行（ヘッダ１）があるか判定します。
        /// </summary>
        private static bool existsDriveData(byte[] dump)
        {
            try
            {
                Log.MethodStart();

                // Walks the dump in DigiSpeedInfo-sized records from offset 0. Bytes after the
                // last whole record are not examined, so an empty dump returns false.
                for (int i = 0; i + DigiSpeedInfo.MarshalSize <= dump.Length; i += DigiSpeedInfo.MarshalSize)
                {
                    if (IsDataHeader1(dump, i))
                    {
                        return true;
                    }
                }
                return false;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// カードに運行データ（速度またはエンジン）が記録されているか判定します。
        /// </summary>
        private static bool existsRecordedData(FileStream fs)
        {
            try
            {
                Log.MethodStart();

                // The || stops early, so the engine area is read only when the speed area has no
                // header 1.
                return existsDriveData(readArea(fs, SpeedArea)) || existsDriveData(readArea(fs, EngineArea));
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        #endregion カードアクセス
    }
}
