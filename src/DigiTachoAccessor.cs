/*
 * Reads tachograph data either from the online folders or from an offline drive, and performs
 * reset, card and time operations on the device. For online data, LoadDigiTachoData first deletes
 * leftover .sudf files. It then splits every .hudf file in the configured folders into one .sudf
 * per record, applies optional noise removal, and pulls parsed records from a single OnlineMicro
 * until that object reports completion. When nothing is found online and the program runs in the
 * GET admin start-up mode, it falls back to an OfflineMicro read and keeps that instance in a
 * static field. EraseDriveData for offline data uses that kept instance and clears it, so a
 * successful offline load must come first.
 */
using System;
using System.Linq;
using TaltaNia;

namespace TaltaNia
{
    /// <summary>
    /// デジタコアクセス処理．
    /// </summary>
    public class DigiTachoAccessor : BaseData
    {
        /// <summary>
        /// OFFLINEのカード初期化を行ったMicroデータ．
        /// </summary>
        private static OfflineMicro lastOfflineMicro;

        /// <summary>
        /// オンラインフォルダからSUDFを削除する．
        /// </summary>
        private static void DeleteSudfExtensionFile()
        {
            // Each .sudf in every existing configured folder is deleted before a new split, so
            // only files produced by the coming split are left. Failures are only logged and never
            // stop the loop.
            try
            {
                Log.MethodStart();

                foreach (string path in ConfigData.Settings.Path.readFolderPaths)
                {
                    if (!System.IO.Directory.Exists(path))
                    {
                        continue;
                    }

                    try
                    {
                        // An error while listing a folder ends the work for that folder only; the
                        // outer catch logs it and the next folder is still processed.
                        foreach (string file in System.IO.Directory.GetFiles(path, "*.sudf"))
                        {
                            try
                            {
                                // A file that cannot be deleted is logged and left in place, and
                                // the remaining files are still tried.
                                System.IO.File.Delete(file);
                            }
                            catch (Exception)
                            {
                                Log.TraceLog.Write(string.Format("Delete failure {0}.", file));
                            }
                        }
                    }
                    catch (Exception)
                    {
                        Log.TraceLog.Write("オンラインフォルダ内のSUDFの取得に失敗した。");
                    }
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// オンラインフォルダからUDFを削除する．
        /// </summary>
        /// <returns>取得結果．</returns>
        private static ReturnValue<Void> DeleteUdfExtensionFile()
        {
            try
            {
                Log.MethodStart();

                // As in the split-file cleanup, a missing folder is skipped, so the folders after
                // it are still cleared.
                foreach (string path in ConfigData.Settings.Path.readFolderPaths)
                {
                    if (!System.IO.Directory.Exists(path))
                    {
                        continue;
                    }

                    // Unlike the split-file cleanup, the first .hudf that cannot be deleted stops
                    // the whole pass and returns DeleteFailure, leaving later files and folders
                    // untouched. A listing error is not caught here and propagates to the caller.
                    foreach (string file in System.IO.Directory.GetFiles(path, "*.hudf"))
                    {
                        try
                        {
                            System.IO.File.Delete(file);
                        }
                        catch
                        {
                            Log.TraceLog.Write(string.Format("Delete failure {0}.", file));
                            return ReturnValue.CreateDefault<Void>(ErrorCode.DeleteFailure);
                        }
                    }
                }

                // None is returned when every .hudf found was deleted, including when no folder or
                // no file exists.
                return ReturnValue.CreateDefault<Void>(ErrorCode.None);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// UDF分割処理．
        /// </summary>
        /// <returns>取得結果．</returns>
        private static ReturnValue<DigiTachoParseDataInfo> SplitUdf()
        {
            try
            {
                Log.MethodStart();

                // splitData holds one record at a time, and splitNo numbers the records of the
                // current file and is reset for each file. flag records that at least one file or
                // folder failed; the remaining files are still split, but the final result becomes
                // ReadFailure.
                byte[] splitData = null;
                int splitNo = 0;
                bool flag = false;

                foreach (string path in ConfigData.Settings.Path.readFolderPaths)
                {
                    try
                    {
                        Log.TraceLog.Write("対象オンラインフォルダ : " + path);

                        // Unlike the cleanup methods, a missing folder is not checked first:
                        // GetFiles throws DirectoryNotFoundException, which the outer catch logs
                        // without marking a failure.
                        string[] filePaths = System.IO.Directory.GetFiles(path, "*.hudf");

                        Log.TraceLog.Write("オンラインフォルダ内のUDF数 : " + filePaths.Length);

                        foreach (string filePath in filePaths)
                        {
                            Log.TraceLog.Write("分割対象UDF : " + filePath);

                            splitNo = 0;

                            try
                            {
                                // Record layout, with every length stored most significant byte
                                // first: a 4-byte data length, then a 2-byte driver code length
                                // plus that many bytes, a 2-byte card number length plus bytes, a
                                // 2-byte area name length plus bytes, 4 checksum bytes, and
                                // finally the data. The header is read only to learn its size; the
                                // whole record, header included, is copied out unchanged.
                                using (System.IO.FileStream fsRead = new System.IO.FileStream(filePath, System.IO.FileMode.Open))
                                {
                                    while (true)
                                    {
                                        Log.TraceLog.Write("分割ファイル名ナンバー : " + splitNo);

                                        // seekNo counts the header bytes passed over, so the
                                        // stream can later be moved back to the record's first
                                        // byte.
                                        int seekNo = 0;

                                        //運行データ長
                                        byte[] len = new byte[4];
                                        int readSize = fsRead.Read(len, 0, len.Length);
                                        // Zero bytes at a record boundary is the normal end of the
                                        // file. A short but non-zero read means a truncated length
                                        // field and fails the file.
                                        if (readSize == 0)
                                        {
                                            Log.TraceLog.Write("読み取りサイズが0だった。");
                                            break;
                                        }

                                        if (len.Length != readSize)
                                        {
                                            // Reading Error
                                            throw new System.ApplicationException("1運行長レングスの読み取り指定サイズと、実際に読み取ったサイズが異なる。");
                                        }
                                        seekNo += len.Length;
                                        // Reversing the bytes lets BitConverter decode the
                                        // big-endian field on a little-endian host; for example,
                                        // 00 00 01 2C becomes 300.
                                        int dataLen = BitConverter.ToInt32(len.Reverse().ToArray(), 0);

                                        splitNo++;
                                        // Records are numbered from 1 and named with eight digits,
                                        // so 99999999 is the largest number the name format holds;
                                        // the next record fails the file.
                                        if (99999999 < splitNo)
                                        {
                                            Log.TraceLog.Write("分割上限を超えた。");
                                            throw new System.ApplicationException("分割上限を超えた。");
                                        }

                                        //ドライバコード(データ長)
                                        len = new byte[2];
                                        readSize = fsRead.Read(len, 0, len.Length);
                                        if (len.Length != readSize)
                                        {
                                            // Reading Error
                                            throw new System.ApplicationException("ドライバ名の読み取り指定サイズと、実際に読み取ったサイズが異なる。");
                                        }
                                        seekNo += len.Length;
                                        int driverCodeLen = BitConverter.ToInt16(len.Reverse().ToArray(), 0);

                                        //ドライバコード(読み飛ばし)
                                        seekNo += driverCodeLen;
                                        // The driver code itself is not needed here, so it is
                                        // passed over by seeking.
                                        fsRead.Seek(driverCodeLen, System.IO.SeekOrigin.Current);

                                        //登録カード番号(データ長)
                                        len = new byte[2];
                                        readSize = fsRead.Read(len, 0, len.Length);
                                        if (len.Length != readSize)
                                        {
                                            // Reading Error
                                            throw new System.ApplicationException("登録Noの読み取り指定サイズと、実際に読み取ったサイズが異なる。");
                                        }
                                        seekNo += len.Length;
                                        int cardNoLen = BitConverter.ToInt16(len.Reverse().ToArray(), 0);

                                        //登録カード番号(読み飛ばし)
                                        seekNo += cardNoLen;
                                        fsRead.Seek(cardNoLen, System.IO.SeekOrigin.Current);

                                        //運行区域名(データ長)
                                        len = new byte[2];
                                        readSize = fsRead.Read(len, 0, len.Length);
                                        if (len.Length != readSize)
                                        {
                                            // Reading Error
                                            throw new System.ApplicationException("運行区域名の読み取り指定サイズと、実際に読み取ったサイズが異なる。");
                                        }
                                        seekNo += len.Length;
                                        int areaNameLen = BitConverter.ToInt16(len.Reverse().ToArray(), 0);

                                        //運行区域名(読み飛ばし)
                                        seekNo += areaNameLen;
                                        fsRead.Seek(areaNameLen, System.IO.SeekOrigin.Current);

                                        seekNo += 4; //チェックサム用データ
                                        // The checksum bytes are skipped the same way. Seek may
                                        // move past the end of the file without error, so
                                        // truncation is caught by the length check below.
                                        fsRead.Seek(4, System.IO.SeekOrigin.Current);
                                        // Moving back by seekNo returns to the start of the
                                        // record, so the copy includes its header. Example: a data
                                        // length of 100 with driver code, card number and area
                                        // name lengths of 6, 4 and 8 gives seekNo 4+2+6+2+4+2+8+4
                                        // = 32 and a 132-byte record.
                                        fsRead.Seek(seekNo * -1, System.IO.SeekOrigin.Current);
                                        long recordLen = (long)seekNo + dataLen;
                                        // This is checked against the bytes left after seeking
                                        // back, so a negative or oversized data length fails the
                                        // file before the buffer is allocated.
                                        if (dataLen < 0 || recordLen < 0 || recordLen > fsRead.Length - fsRead.Position)
                                        {
                                            // Reading Error
                                            throw new System.ApplicationException("分割データの読み取り指定サイズと、実際に読み取ったサイズが異なる。");
                                        }
                                        splitData = new byte[seekNo + dataLen];
                                        readSize = fsRead.Read(splitData, 0, splitData.Length);
                                        if (splitData.Length != readSize)
                                        {
                                            // Reading Error
                                            throw new System.ApplicationException("分割データの読み取り指定サイズと、実際に読み取ったサイズが異なる。");
                                        }

                                        // The output goes beside the source file as <source
                                        // name>_<8-digit number>.sudf, for example
                                        // data_00000001.sudf for the first record; FileMode.Create
                                        // overwrites an existing file of that name.
                                        using (System.IO.FileStream fsWrite = new System.IO.FileStream(System.IO.Path.Combine(path, System.IO.Path.GetFileNameWithoutExtension(filePath) + "_" + string.Format("{0:00000000}", splitNo) + ".sudf"), System.IO.FileMode.Create))
                                        {
                                            fsWrite.Write(splitData, 0, splitData.Length);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any error while splitting this file marks the overall result as
                                // failed and renames the file to .eudf, replacing an older .eudf
                                // of the same name, so *.hudf no longer matches it. Records
                                // already written from it stay in the folder.
                                Log.ErrorLog.Write(ex);

                                Log.TraceLog.Write("UDFをSUDFに分割するのを失敗した。");

                                flag = true;

                                string eudfPath = System.IO.Path.ChangeExtension(filePath, ".eudf");

                                if (System.IO.File.Exists(eudfPath))
                                {
                                    System.IO.File.Delete(eudfPath);
                                }

                                System.IO.File.Move(filePath, eudfPath);
                            }
                        }
                    }
                    catch (System.IO.DirectoryNotFoundException ex)
                    {
                        // A missing folder is logged but does not set flag, so on its own it does
                        // not make the result ReadFailure.
                        Log.ErrorLog.Write(ex);
                        Log.TraceLog.Write("対象のオンラインフォルダがなかった。");
                    }
                    catch (Exception ex)
                    {
                        Log.ErrorLog.Write(ex);
                        // This catch also receives failures from the .eudf delete or rename above,
                        // because they run inside the file loop's catch; the rest of that folder's
                        // files are then skipped.
                        Log.TraceLog.Write("UDFの取得に失敗した、もしくはEUDFへの変更処理に失敗した。");

                        flag = true;
                    }
                }

                // The returned value carries only an error code, not parsed data.
                if (flag)
                {
                    return ReturnValue.CreateDefault<DigiTachoParseDataInfo>(ErrorCode.ReadFailure);
                }

                return ReturnValue.CreateDefault<DigiTachoParseDataInfo>(ErrorCode.None);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// ノイズ除去処理．
        /// </summary>
        /// <param name="onlineMicro">オンラインマイクロ.</param>
        private static void NoiseDisposeSudf(OnlineMicro onlineMicro)
        {
            try
            {
                Log.MethodStart();

                // Setting 0 leaves the data untouched, and 1 applies noise removal with the
                // configured speed up/down difference. Any other value throws; the catch below
                // logs and swallows that exception, so the load goes on without noise removal.
                switch (NoiseDisposeSettingData.settingData.NoiseDisposeStatusNum)
                {
                    case 0:                         //ノイズ除去しない
                        break;

                    case 1:                         //ノイズ除去する
                        onlineMicro.NoiseDispose(NoiseDisposeSettingData.settingData.SpeedUpDownDifferenceValueNum);
                        break;

                    default:
                        throw new System.ApplicationException("本来、通ることが有り得ないルートを通った。");
                }

                return;
            }
            catch (System.Exception ex)
            {
                // Exceptions from NoiseDispose itself are swallowed the same way, and the caller
                // gets no sign that noise removal failed.
                Log.ErrorLog.Write(ex);
                return;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// SUDFのデータを読み出し、dataListへ取り込む．
        /// </summary>
        /// <param name="driveName">ドライブ名.</param>
        /// <returns>取得結果．</returns>
        public static ReturnValue<DigiTachoParseDataInfo> LoadDigiTachoData(string driveName)
        {
            try
            {
                Log.MethodStart(driveName);

                ReturnValue<DigiTachoParseDataInfo> ret = null;
                // ret holds the result of the latest step, while data gathers the records from
                // every online read and is what a successful online load returns.
                ReturnValue<DigiTachoParseDataInfo> data = ReturnValue.Create(ErrorCode.None, new DigiTachoParseDataInfo());

                // SUDFを削除する.
                DeleteSudfExtensionFile();

                // UDFを分割する.
                ret = SplitUdf();
                // The order matters: stale .sudf files are removed before splitting, and a
                // ReadFailure from the split ends the load before any OnlineMicro is created, even
                // if other files split correctly.
                if (ret.ReturnCode != ErrorCode.None)
                {
                    return ret;
                }

                // One OnlineMicro serves noise removal, the drive erase and every read in the loop
                // below, so these steps share its state, including SudfReadCompleatFlag.
                OnlineMicro onlineMicro = new OnlineMicro();

                // ノイズ除去処理.
                NoiseDisposeSudf(onlineMicro);

                // ドライブ初期化.
                onlineMicro.EraseDriveData();

                // SUDFの読み取りが完了するまで繰り返す.
                while (!onlineMicro.SudfReadCompleatFlag)
                {
                    // Each call returns one batch. NotFoundData just moves on to the next call, so
                    // the loop ends only when OnlineMicro sets SudfReadCompleatFlag or returns a
                    // different error.
                    ret = onlineMicro.LoadDigiTachoData();

                    // データが無い場合は次へ.
                    if (ret.ReturnCode == ErrorCode.NotFoundData)
                    {
                        continue;
                    }
                    else if (ret.ReturnCode != ErrorCode.None)
                    {
                        return ret;
                    }

                    // 取得したデータを追加する.
                    foreach (DigiTachoParseData d in ret.Value.DataList)
                    {
                        data.Value.DataList.Add(d);
                    }
                }

                // 取り込めた場合.
                if (0 < data.Value.DataList.Count)
                {
                    // 取り込んだ数が表示上限を超えた場合.
                    if (data.Value.DataList.Count > ConfigData.Settings.General.DisplayNumberUpperLimitNum)
                    {
                        // More records than DisplayNumberUpperLimitNum discard the whole load:
                        // RemainDataCleanUp is asked to remove the read data, and OverLimit is
                        // returned with no records. The code logged here is that of the last read,
                        // not OverLimit.
                        Log.TraceLog.Write(string.Format("getDriveCount error. ret={0}", ret.ReturnCode));

                        // 読み取ったデータを削除する.
                        onlineMicro.RemainDataCleanUp();

                        return ReturnValue.CreateDefault<DigiTachoParseDataInfo>(ErrorCode.OverLimit);
                    }

                    // A count exactly at the limit still succeeds; for example, 50 records with a
                    // limit of 50.
                    data.ReturnCode = ErrorCode.None;
                    return data;
                }

                // オンラインで取り込めなかった場合.
                // GETアドミン以外で起動していた場合は、権限制限.
                if (Program.StartUpMode != Program.StartUpModeType.NORMAL_MODE_GET_ADMIN)
                {
                    // With nothing read online, any start-up mode other than NORMAL_MODE_GET_ADMIN
                    // ends here with PermissionLimit set on the last ret, which may come from the
                    // split or from the last online read.
                    ret.ReturnCode = ErrorCode.PermissionLimit;
                    return ret;
                }

                // GETアドミンで起動していた場合.
                {
                    // The offline instance is kept only after a successful read, because offline
                    // EraseDriveData needs that same instance; a failed read leaves any instance
                    // kept earlier in place.
                    OfflineMicro offlineMicro = new OfflineMicro();

                    ret = offlineMicro.LoadDigiTachoData(driveName);
                    if (ret.ReturnCode == ErrorCode.None)
                    {
                        lastOfflineMicro = offlineMicro;
                    }

                    return ret;
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// ドライブを初期化する．
        /// リセットによる初期化は、カード挿入時のみ可能である為、
        /// デジタコ操作の都合により、以下のフローとなる．
        /// パターン1.カードを読み取る処理を行った後、初期化ボタンを押す。
        /// パターン2.カードを読み取る処理を行わず、初期化ボタンを押すと、
        ///           「エラー（カードの挿入時にしか、リセットの操作を行えない）」が発生する。
        /// </summary>
        /// <param name="driveName">ドライブ名.</param>
        /// <param name="driveData">運行データ情報.</param>
        /// <returns>取得結果．</returns>
        public static ReturnValue<Void> EraseDriveData(string driveName, DriveData driveData)
        {
            try
            {
                Log.MethodStart(driveName, driveData);

                // A DigiTachoType not handled by the switch falls through with this None result,
                // and nothing is erased.
                ReturnValue<Void> ret = ReturnValue.CreateDefault<Void>(ErrorCode.None);

                switch (driveData.OptionData.DigiTachoType)
                {
                    // ONLINE.
                    case DigiTachoType.OnlineMicro:
                        {
                            OnlineMicro onlineMicro = new OnlineMicro();
                            // The .hudf files are deleted only after the device reset succeeds; a
                            // reset failure is returned as it is, and the files stay.
                            ret = onlineMicro.EraseDriveData();
                            // 正常にリセットできた場合、UDFを削除する。
                            if (ret.ReturnCode == ErrorCode.None)
                            {
                                ret = DeleteUdfExtensionFile();
                            }
                        }
                        break;

                    // OFFLINE.
                    case DigiTachoType.OfflineMicro:
                        {
                            // The offline reset needs the instance kept by a successful offline
                            // LoadDigiTachoData; without one, the call fails with Argument before
                            // touching the drive.
                            if (lastOfflineMicro == null)
                            {
                                Log.TraceLog.Write(string.Format("lastOfflineMicro is null."));
                                return ReturnValue.CreateDefault<Void>(ErrorCode.Argument);
                            }

                            ret = lastOfflineMicro.EraseDriveData(driveName);
                            // The kept instance is cleared whatever the reset result, so each
                            // offline load allows one erase attempt, and another attempt needs a
                            // new load.
                            lastOfflineMicro = null;
                        }
                        break;
                }

                return ret;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// リセット処理．
        /// </summary>
        /// <param name="driveName">Type:String - ドライブ名</param>
        /// <param name="resetTimestamp">リセット時刻</param>
        /// <returns>取得結果</returns>
        public static ReturnValue<Void> CreateTimeSetting(string driveName, DateTime resetTimestamp)
        {
            try
            {
                Log.MethodStart(driveName, resetTimestamp);

                // Each call works on a fresh OfflineMicro and neither uses nor changes the
                // instance kept for EraseDriveData.
                OfflineMicro offlineMicro = new OfflineMicro();
                return offlineMicro.CreateTimeSetting(driveName, resetTimestamp);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// カード初期化．
        /// </summary>
        /// <param name="driveName">Type:String - ドライブ名</param>
        /// <param name="driveCode">Type:int - ドライブコード</param>
        /// <returns>取得結果</returns>
        public static ReturnValue<Void> InitializeCard(string driveName, int driveCode)
        {
            try
            {
                Log.MethodStart(driveName, driveCode);
                OfflineMicro offlineMicro = new OfflineMicro();
                // Like the time setting, this uses a fresh OfflineMicro, separate from the kept
                // instance.
                return offlineMicro.InitializeCard(driveName, driveCode);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// カードが挿入されているかチェック．
        /// </summary>
        /// <param name="driveName">Type:String - ドライブ名</param>
        /// <returns>Type:ReturnValue - チェック結果</returns>
        public static ReturnValue<Void> CheckCardInsertion(string driveName)
        {
            // A static check; no OfflineMicro instance is created.
            return OfflineMicro.CheckCardInsertion(driveName);
        }

        /// <summary>
        /// 計測データの取得．
        /// </summary>
        /// <param name="driveData">運行データ.</param>
        /// <returns>取得結果．</returns>
        public ReturnValue<MeasurementDataInfo> GetMeasurementData(DriveData driveData)
        {
            try
            {
                Log.MethodStart(driveData);

                // Unknown stays the result for any type other than the two handled below.
                ReturnValue<MeasurementDataInfo> ret = ReturnValue.CreateDefault<MeasurementDataInfo>(ErrorCode.Unknown);
                switch (driveData.OptionData.DigiTachoType)
                {
                    case DigiTachoType.OnlineMicro:
                        {
                            OnlineMicro onlineMicro = new OnlineMicro();
                            // Both device types read the file at SavePath with .sdd appended,
                            // limited to the recording start and stop times.
                            string path = driveData.SavePath + ".sdd";
                            ret = onlineMicro.GetMeasurementData(path, driveData.OptionData.RecStartTimestamp, driveData.OptionData.RecStopTimestamp);
                        }
                        break;

                    case DigiTachoType.OfflineMicro:
                        {
                            OfflineMicro offlineMicro = new OfflineMicro();
                            string path = driveData.SavePath + ".sdd";
                            ret = offlineMicro.GetMeasurementData(path, driveData.OptionData.RecStartTimestamp, driveData.OptionData.RecStopTimestamp);
                        }
                        break;
                }

                return ret;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// ドライバーコード取得．
        /// </summary>
        /// <param name="driveName">ドライブ名.</param>
        /// <returns>ドライバーコード取得．</returns>
        public ReturnValue<int> GetDriverCode(string driveName)
        {
            try
            {
                Log.MethodStart(driveName);

                OfflineMicro offlineMicro = new OfflineMicro();
                // A fresh OfflineMicro again; the kept instance is not involved.
                return offlineMicro.GetDriverCode(driveName);
            }
            finally
            {
                Log.MethodEnd();
            }
        }
    }
}
