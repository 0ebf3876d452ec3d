/*
 * Reads .sudf files from the configured folders, checks their records and adds each block's data
 * to the speed or engine dump buffers kept by the base class, with header info for the later
 * analysis. LoadDigiTachoData runs division and then readOnlineData, and calls RemainDataCleanUp
 * when either step fails. A .sudf file that is read to a clean end is renamed to .MUDF, and only
 * that one file is taken per call. RestoreFileExtension renames .MUDF files to .hudf, and
 * EraseDriveData deletes them. NoiseDispose walks the same record layout and rewrites spiking
 * speed samples in place inside the .sudf files. All numbers in the files are big-endian.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace TaltaNia
{
    //--------------------------------------------------------------
    // オンラインデジ処理クラス
    //--------------------------------------------------------------
    public class OnlineMicro : BaseMicro
    {
        /// <summary>ノイズ除去処理結果</summary>
        private enum NoiseDisposeResult
        {
            /// <summary>
            /// NotFound is zero, so it changes nothing when OR-ed into a running result; Success
            /// and Failure are separate bits.
            /// </summary>
            NotFound = 0,
            Success = 1,
            Failure = 2,
            /// <summary>
            /// SuccessAndFailure equals Success | Failure, so OR-ing one file that succeeded with
            /// one that failed gives 1 | 2 = 3.
            /// </summary>
            SuccessAndFailure = 3,
        }

        //データダンプの最大サイズ(Byte)
        private const int MAX_OPER_DATA_SIZE = 4864000;

        /// <summary>
        /// Compared with the number of files found minus the files dropped for a bad marker. With
        /// the value 1, the completion flag is set when the file just renamed is the only one left
        /// in that count.
        /// </summary>
        private int LAST_SUDF_COUNT = 1;

        /// <summary>
        /// This class only ever sets this to true: when there are no .sudf files, when every file
        /// has been passed over, or when the renamed file was the last one counted.
        /// </summary>
        public bool SudfReadCompleatFlag = false;

        public OnlineMicro() : base()
        {
        }

        //****************************************************************
        // 新DIGI処理メインスレッド
        //****************************************************************
        /// <summary>
        /// デジ読み込み
        /// </summary>
        /// <returns></returns>
        public ReturnValue<DigiTachoParseDataInfo> LoadDigiTachoData()
        {
            try
            {
                //処理開始ログ
                Log.MethodStart();

                // division reads at most one file to its end and returns that file's headers; the
                // speed and engine data go into base-class buffers, not into this return value.
                ReturnValue<List<OnlineFolderOperationHeader>> divisionRet = division();
                // NotFoundData is not treated as an error here, because division also returns it
                // when every file was passed over; only the header count below decides.
                if (divisionRet.ReturnCode != ErrorCode.None && divisionRet.ReturnCode != ErrorCode.NotFoundData)
                {
                    RemainDataCleanUp();
                    return divisionRet.Wrap(divisionRet.ReturnCode, new DigiTachoParseDataInfo(), LogType.DeviceLog);
                }
                // A file whose records all carried the 0x40 0x08 marker is still renamed, but it
                // adds no header, so it ends here as NotFoundData.
                if(divisionRet.Value.Count == 0)
                {
                    return ReturnValue.Create(ErrorCode.NotFoundData, new DigiTachoParseDataInfo());
                }

                List<DigiTachoParseData> digiTachoParseDataList = new List<DigiTachoParseData>();

                // デジの解析を行う
                ReturnValue<List<DigiTachoParseData>> onlineRet = readOnlineData(divisionRet.Value);
                // Any failure in event creation or analysis throws away the whole read, like a
                // division failure does, so no partial result is returned.
                if (onlineRet.ReturnCode != ErrorCode.None)
                {
                    RemainDataCleanUp();
                    Log.TraceLog.Write(string.Format("readOnlineData error. ret={0}", onlineRet.ReturnCode), LogType.DeviceLog);
                    return onlineRet.WrapDefalut<DigiTachoParseDataInfo>(LogType.ConfigLog);
                }

                digiTachoParseDataList = onlineRet.Value;
                // The analysis can give an empty list even when headers were found; that case is
                // reported as NotFoundData, not as success.
                if (digiTachoParseDataList.Count == 0)
                {
                    return ReturnValue.Create<DigiTachoParseDataInfo>(ErrorCode.NotFoundData, new DigiTachoParseDataInfo());
                }

                return ReturnValue.Create(ErrorCode.None, new DigiTachoParseDataInfo() { DataList = digiTachoParseDataList });
            }
            finally
            {
                //処理終了ログ
                Log.MethodEnd();
            }        
        }

        /// <summary>
        /// Gathers every .sudf path across the folders, then reads the files in that order as a
        /// series of records. A record is a size, three length-prefixed fields, four skipped bytes,
        /// a two-byte marker and one or more data blocks. It returns None as soon as one file ends
        /// right after a record. Files that are empty or have a bad marker are passed over. A bad
        /// type, a bad size or an exception stops the whole call with ReadFailure.
        /// </summary>
        private ReturnValue<List<OnlineFolderOperationHeader>> division()
        {
            try
            {
                //処理開始ログ
                Log.MethodStart();

                // Called before any file is read, and again when a file is dropped part-way, so
                // the dumps hold only data from the file that is finally kept.
                SpeedDumpInit();

                string[] sudfPaths = new string[] { };
                // Only the per-file loop below has a catch. A folder that does not exist makes
                // Directory.GetFiles throw out of this method, unlike EraseDriveData, which skips
                // it.
                foreach (string folderPath in ConfigData.Settings.Path.readFolderPaths)
                {
                    string[] folderSudfPaths = Directory.GetFiles(folderPath, "*.sudf");
                    int curLen = sudfPaths.Length;
                    Array.Resize(ref sudfPaths, curLen + folderSudfPaths.Length);
                    Array.Copy(folderSudfPaths, 0, sudfPaths, curLen, folderSudfPaths.Length);
                }

                List<OnlineFolderOperationHeader> onlineFolderOprHeaderList = new List<OnlineFolderOperationHeader>();

                int errCount = 0;
                // With no files at all, the flag is set right away, so a caller checking it knows
                // the folders are empty.
                if (sudfPaths.Length == 0)
                {
                    SudfReadCompleatFlag = true;
                    //対象ファイルなし
                    return ReturnValue.Create<List<OnlineFolderOperationHeader>>(ErrorCode.NotFoundData, onlineFolderOprHeaderList);
                }

                // Every fixed-length field goes through this check, and any short read becomes an
                // IOException. The per-file catch turns it into ReadFailure, so a cut-off file
                // never yields a partial record.
                Action<FileStream, byte[], int, int> readWrapper = (fs, array, offset, count) =>
                {
                    int readTotalSize = fs.Read(array, offset, count);
                    if (readTotalSize != count)
                    {
                        throw new IOException(string.Format("Read size error: request byte count was {0}, but FileStream.Read() returns {1} bytes.", count, readTotalSize));
                    }
                }; 

                Encoding cp932 = Encoding.GetEncoding(932);
                foreach (string sudfPath in sudfPaths)
                {
                    try
                    {
                        // ファイルからデータ取得
                        using (var sudfFile = new FileStream(sudfPath, FileMode.Open))
                        {
                            // Kept across the records of one file and holding the last marker
                            // read, so that at end of file it shows whether at least one full
                            // record came before.
                            byte[] nextByte = new byte[2];
                            nextByte[0] = 0x00;
                            nextByte[1] = 0x00;

                            while (true)
                            {
                                // ファイルサイズ取得
                                byte[] fileSizeArray = new byte[4];
                                // A plain Read is used here instead of readWrapper, because zero
                                // bytes at a record boundary means end of file, not an error.
                                var readTotalSize = sudfFile.Read(fileSizeArray, 0, fileSizeArray.Length);
                                if (readTotalSize != fileSizeArray.Length)
                                {
                                    if (readTotalSize == 0)
                                    {
                                        // Once a record has been read, nextByte always holds one
                                        // of these two markers, since any other value breaks out
                                        // earlier. So this test is true exactly when the file had
                                        // at least one record.
                                        if ((nextByte[0] == 0x40 && nextByte[1] == 0x04) ||
                                            (nextByte[0] == 0x40 && nextByte[1] == 0x08))
                                        {
                                            // The stream is closed first so the file is no longer
                                            // held open when it is renamed; the Dispose that
                                            // follows at the end of the using block has nothing
                                            // left to do.
                                            sudfFile.Close();
                                            // 解析済みファイルそうでない、拡張子変更
                                            string mudfPath = Path.ChangeExtension(sudfPath, ".MUDF");
                                            File.Move(sudfPath, mudfPath);

                                            // Example: 3 files found, 2 dropped for bad markers,
                                            // then this one renamed gives 3 - 2 = 1, which equals
                                            // LAST_SUDF_COUNT, so the flag is set. Empty files are
                                            // not subtracted.
                                            if (LAST_SUDF_COUNT == sudfPaths.Length - errCount)
                                            {
                                                SudfReadCompleatFlag = true;
                                            }
                                            // Returning here ends the call after one renamed file,
                                            // so the files after it in the list are not read by
                                            // this call.
                                            return ReturnValue.Create<List<OnlineFolderOperationHeader>>(ErrorCode.None, onlineFolderOprHeaderList);
                                        }
                                        else
                                        {
                                            // Reached only for a file with no bytes, since
                                            // nextByte is still zero. The file is left as .sudf
                                            // and skipped without counting an error.
                                            break;
                                        }
                                    }

                                    // One to three bytes at a record boundary means a cut-off size
                                    // field, which ends in ReadFailure through the catch below.
                                    throw new IOException(string.Format("Read size error: request byte count was {0}, but FileStream.Read() returns {1} bytes.", fileSizeArray.Length, readTotalSize));
                                }

                                // The bytes are reversed so BitConverter, which reads
                                // little-endian on Windows, decodes the big-endian value. This
                                // size counts only the data blocks, not the header fields.
                                int fileSize = BitConverter.ToInt32(fileSizeArray.Reverse().ToArray(), 0);

                                // ドライバー名取得
                                byte[] driverNameSizeArray = new byte[2];
                                readWrapper(sudfFile, driverNameSizeArray, 0, driverNameSizeArray.Length);
                                // The length prefix is a signed 16-bit value. A negative length
                                // makes the array allocation throw, which the catch turns into
                                // ReadFailure.
                                byte[] driverName = new byte[BitConverter.ToInt16(driverNameSizeArray.Reverse().ToArray(), 0)];
                                readWrapper(sudfFile, driverName, 0, driverName.Length);

                                // 車ナンバー取得
                                byte[] carNameSizeArray = new byte[2];
                                readWrapper(sudfFile, carNameSizeArray, 0, carNameSizeArray.Length);
                                byte[] carName = new byte[BitConverter.ToInt16(carNameSizeArray.Reverse().ToArray(), 0)];
                                readWrapper(sudfFile, carName, 0, carName.Length);

                                // デジNo取得取得
                                byte[] areaNameSizeArray = new byte[2];
                                readWrapper(sudfFile, areaNameSizeArray, 0, areaNameSizeArray.Length);
                                byte[] areaName = new byte[BitConverter.ToInt16(areaNameSizeArray.Reverse().ToArray(), 0)];
                                readWrapper(sudfFile, areaName, 0, areaName.Length);

                                // 固定値(0x88888888)
                                {
                                    //読み飛ばすだけ。値は見ない。
                                    byte[] fixedData = new byte[4];
                                    fixedData[0] = 0x88;
                                    fixedData[1] = 0x88;
                                    fixedData[2] = 0x88;
                                    fixedData[3] = 0x88;
                                    // The preset 0x88 bytes are overwritten by the read and never
                                    // compared, so any four bytes are accepted here.
                                    readWrapper(sudfFile, fixedData, 0, fixedData.Length);
                                }

                                // 次の2バイト確認
                                // デジデータの情報ヘッダーか、エンジンデータの情報ヘッダーかどうかで分岐
                                // 次の2バイト分前に戻す
                                long dataPoint = 0;
                                nextByte[0] = 0x00;
                                nextByte[1] = 0x00;
                                // These two bytes decide whether a record is accepted. Reading
                                // them here also sets nextByte for the end-of-file check in the
                                // next pass.
                                readWrapper(sudfFile, nextByte, 0, nextByte.Length);

                                if (nextByte[0] == 0x40 && nextByte[1] == 0x04)
                                {
                                    // Only the 0x40 0x04 marker adds a header; a 0x40 0x08 record
                                    // adds its blocks to the dumps without any header.
                                    OnlineFolderOperationHeader ownlineFolderOprHeader = new OnlineFolderOperationHeader();
                                    ownlineFolderOprHeader.SetDriverName(driverName);
                                    ownlineFolderOprHeader.SetCarName(carName);
                                    ownlineFolderOprHeader.SetAreaName(areaName);
                                    // 運転者名、車ナンバー、車載器デジNoの情報を入れる
                                    onlineFolderOprHeaderList.Add(ownlineFolderOprHeader);
                                }
                                else if (nextByte[0] != 0x40 || nextByte[1] != 0x08)
                                {
                                    // 情報ヘッダーではないため、このファイルの読み込みを終了する
                                    // ファイルは.sudfのまま残り次回また読まれるので、
                                    // ここまでに取り込んだヘッダーと速度データは捨てる
                                    errCount++;
                                    onlineFolderOprHeaderList.Clear();
                                    SpeedDumpInit();
                                    break;
                                }
                                // Stepping back two bytes makes the marker the start of the 9-byte
                                // skip below, and the block size accounting depends on that.
                                sudfFile.Seek(-2, SeekOrigin.Current);

                                // 各データ部取得
                                do
                                {
                                    // PU情報はSkip
                                    sudfFile.Seek(9, SeekOrigin.Current);

                                    // データ種別情報をとる前にSkip
                                    // データ管理コードはSkip
                                    // 安全装置情報はSkip
                                    // 初期化希望書き込みフラグはSkip
                                    sudfFile.Seek(44, SeekOrigin.Current);

                                    // データ種別情報。
                                    // ここで、デジタコなのか、レボタコなのかを判定する
                                    // デジCは、DIGI_SPDDATへ。RevoCは、DIGI_ENGDATへ。
                                    byte[] dataTypeBuf = new byte[1];
                                    // This byte sits 53 bytes into the block, after the 9 and 44
                                    // bytes skipped.
                                    readWrapper(sudfFile, dataTypeBuf, 0, dataTypeBuf.Length);
                                    // enum型の安全なキャスト
                                    DataType type = TaltaNia.DataType.Unknown;
                                    // The raw byte is cast only when DataType defines it. Any
                                    // other value stays Unknown, so an undefined byte never
                                    // becomes an enum value.
                                    if (Enum.IsDefined(typeof(DataType), (int)dataTypeBuf[0]))
                                    {
                                        type = (DataType)dataTypeBuf[0];
                                    }
                                    // デジタコ、レボタコ以外を読み込んだ場合は、処理終了する
                                    if (type == DataType.Unknown)
                                    {
                                        // The file keeps its .sudf name, and all headers and dumps
                                        // gathered so far are left for the caller's cleanup.
                                        return ReturnValue.CreateDefault<List<OnlineFolderOperationHeader>>(ErrorCode.ReadFailure);
                                    }

                                    //データ種別情報を取ったら以下の情報はSkip。データ超過３種類の情報もSkip
                                    sudfFile.Seek(24, SeekOrigin.Current);// 24byte

                                    // デジ速度データダンプサイズ
                                    byte[] digiSpeedDataSize = new byte[4];
                                    readWrapper(sudfFile, digiSpeedDataSize, 0, digiSpeedDataSize.Length);
                                    // Like the file size, this is a big-endian 32-bit value.
                                    int dataSize = BitConverter.ToInt32(digiSpeedDataSize.Reverse().ToArray(), 0);

                                    // ほんとに読み込んだデータは大丈夫か
                                    if (dataSize < 0 || dataSize > MAX_OPER_DATA_SIZE)
                                    {
                                        return ReturnValue.CreateDefault<List<OnlineFolderOperationHeader>>(ErrorCode.ReadFailure);
                                    }

                                    // デジ速度データダンプサイズ分のバイナリを追加
                                    byte[] floderBuf = new byte[dataSize];
                                    readWrapper(sudfFile, floderBuf, 0, floderBuf.Length);

                                    // Each block adds another file-info entry of its kind before
                                    // its bytes are appended to the matching dump.
                                    if (type == DataType.DigiTacho)
                                    {
                                        AddReadFileInfoList(FileNameSpeed);
                                        AddListFileBuf(FileNameSpeed, floderBuf);
                                    }
                                    else if (type == DataType.RevoTacho)
                                    {
                                        AddReadFileInfoList(FileNameEngine);
                                        AddListFileBuf(FileNameEngine, floderBuf); 
                                    }
                                    else
                                    {
                                        // 上の判定で不正な値になるのを防いでいるし、ここには来ない
                                        return ReturnValue.CreateDefault<List<OnlineFolderOperationHeader>>(ErrorCode.ReadFailure);
                                    }

                                    // データ部以降から次のデータ部始まりまで
                                    dataPoint += 9;
                                    // 73 is the fixed part after the 9 bytes: 44 skipped, 1 type
                                    // byte, 24 skipped and a 4-byte size. Example: blocks of 1000
                                    // and 500 bytes give 1082 + 582 = 1664, which must equal
                                    // fileSize.
                                    dataPoint += 73;
                                    dataPoint += dataSize;
                                    // An exact match ends this record, and the outer loop then
                                    // reads the next record's size field or reaches end of file.
                                    if (fileSize == dataPoint)
                                    {
                                        break;
                                    }
                                    else if (fileSize < dataPoint)
                                    {
                                        // Overshooting fileSize means the block sizes do not add
                                        // up to the declared size, so the file is treated as
                                        // corrupt.
                                        return ReturnValue.CreateDefault<List<OnlineFolderOperationHeader>>(ErrorCode.ReadFailure);
                                    }
                                } while (true);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception in any file stops the whole call, not just that file, and
                        // the file keeps its .sudf name.
                        Log.ErrorLog.Write(e);
                        return ReturnValue.CreateDefault<List<OnlineFolderOperationHeader>>(ErrorCode.ReadFailure);
                    }
                }

                SudfReadCompleatFlag = true;
                // This point is reached only when no file ended cleanly after a record. Every path
                // that adds a header either returns or clears the list, so the list is empty here.
                return ReturnValue.Create<List<OnlineFolderOperationHeader>>(ErrorCode.NotFoundData, onlineFolderOprHeaderList);
            }
            finally
            {
                //処理終了ログ
                Log.MethodEnd();
            }

        }

        /// <summary>
        /// Records the read time, then builds the event list and passes it to AnalysisData with the
        /// headers from division. Both must succeed, and the first failure is logged and returned
        /// with an empty value.
        /// </summary>
        private ReturnValue<List<DigiTachoParseData>> readOnlineData(List<OnlineFolderOperationHeader> onlineFolderOprHeaderList)
        {
            try
            {
                //処理開始ログ
                Log.MethodStart();
                
                //読取開始前のタイムスタンプ情報の記録
                readTimestamp = DateTime.Now;
                // The timestamp is set before this call, so it is stored even when event creation
                // fails.
                ReturnValue<List<EventStartEndInfo>> eventRet = CreateEvent();
                if (eventRet.ReturnCode != ErrorCode.None)
                {
                    Log.TraceLog.Write(string.Format("CreateEvent error. ret={0}", eventRet.ReturnCode), LogType.DeviceLog);
                    return eventRet.WrapDefalut<List<DigiTachoParseData>>(LogType.ConfigLog);
                }

                // デジ解析
                ReturnValue<List<DigiTachoParseData>> anaRet = AnalysisData(DigiTachoType.OnlineMicro, eventRet.Value, onlineFolderOprHeaderList);
                if (anaRet.ReturnCode != ErrorCode.None)
                {
                    Log.TraceLog.Write(string.Format("AnalysisData error. ret={0}", anaRet.ReturnCode), LogType.DeviceLog);
                    return anaRet.WrapDefalut<List<DigiTachoParseData>>(LogType.ConfigLog);
                }

                return ReturnValue.Create(ErrorCode.None, anaRet.Value);
            }
            finally
            {
                //処理終了ログ
                Log.MethodEnd();
            }
            
        }

        /// <summary>
        /// ファイル初期化処理
        /// </summary>
        /// <returns>処理結果</returns>
        public ReturnValue<Void> EraseDriveData()
        {
            try
            {
                //処理開始ログ
                Log.MethodStart();

                // Only .MUDF files are deleted; .sudf files not yet read and renamed .hudf files
                // are left alone.
                foreach (string folderPath in ConfigData.Settings.Path.readFolderPaths)
                {
                    //デバイスディレクトリが存在しないか
                    if (!Directory.Exists(folderPath))
                    {
                        // A missing folder is skipped, so later folders in the list are still
                        // cleaned.
                        continue;
                    }
                    foreach (string deletePath in Directory.GetFiles(folderPath, "*.MUDF"))
                    {
                        // The first file that cannot be deleted stops the whole loop with
                        // DeleteFailure, so files after it in any folder are left in place.
                        try
                        {
                            //filesをforeachで回し、中身を削除する
                            File.Delete(deletePath);
                        }
                        catch
                        {
                            Log.TraceLog.Write(string.Format("Delete failure {0}.", deletePath), LogType.DeviceLog);
                            return ReturnValue.CreateDefault(ErrorCode.DeleteFailure);
                        }
                    }
                }
                return ReturnValue.CreateDefault(ErrorCode.None);
            }
            finally
            {
                //処理終了ログ
                Log.MethodEnd();
            }

        }
        
        /// <summary>
        /// ReadFileインフォメーションリストの追加
        /// </summary>
        /// <param name="fileName">ファイルネーム</param>
        private void AddReadFileInfoList(string fileName)
        {
            // A new entry with size 0 is added on every call, so a file with several blocks of one
            // kind adds several entries with the same name.
            readFileInfoList.Add(new ReadFileInfo() { FileName = fileName, StartAddress = 0, Size = 0 });
        }

        /// <summary>
        /// ファイルステートリストへのバッファ追加
        /// </summary>
        /// <param name="fileName">ファイルネーム</param>
        /// <param name="addBuf">追加するバイナリ</param>
        private void AddListFileBuf(string fileName, byte[] addBuf)
        {
            // The dump is grown by the block length and the block is copied onto its end. Example:
            // a 100-byte dump plus a 50-byte block gives 150 bytes.
            if (fileName == FileNameSpeed)
            {
                if (speedDump == null)
                {
                    speedDump = new byte[0];
                }
                int curLastIndex = speedDump.Length;
                Array.Resize(ref speedDump, curLastIndex + addBuf.Length);
                Array.Copy(addBuf, 0, speedDump, curLastIndex, addBuf.Length);
                // FirstOrDefault updates only the first entry with this name. With two speed
                // blocks of 100 and 50 bytes, the first entry gets Size 150 and the second stays
                // 0.
                readFileInfoList.FirstOrDefault(x => x.FileName == fileName).Size = (uint)speedDump.Length;
            }
            else if (fileName == FileNameEngine)
            {
                if (engineDump == null)
                {
                    engineDump = new byte[0];
                }
                int curLastIndex = engineDump.Length;
                Array.Resize(ref engineDump, curLastIndex + addBuf.Length);
                Array.Copy(addBuf, 0, engineDump, curLastIndex, addBuf.Length);
                readFileInfoList.FirstOrDefault(x => x.FileName == fileName).Size = (uint)engineDump.Length;
            }
        }

        /// <summary>
        /// Renames every .MUDF file in the configured folders to .hudf.
        /// </summary>
        public void RestoreFileExtension()
        {
            try
            {
                Log.MethodStart();
                //HDigiTacho解析済みファイルを検索する
                string[] mudfPaths = new string[] { };
                foreach (string deviceFolderPath in ConfigData.Settings.Path.readFolderPaths)
                {
                    // There is no catch here. An exception from GetFiles or Move goes to the
                    // caller and leaves the rest of the files with their old names.
                    string[] folderMudfPaths = Directory.GetFiles(deviceFolderPath, "*.MUDF");
                    int curLen = mudfPaths.Length;
                    Array.Resize(ref mudfPaths, curLen + folderMudfPaths.Length);
                    Array.Copy(folderMudfPaths, 0, mudfPaths, curLen, folderMudfPaths.Length);
                }

                //デジタコ解析済みの拡張子はリネーム
                foreach (string mudfPath in mudfPaths)
                {
                    string hudfPath = Path.ChangeExtension(mudfPath, ".hudf");
                    File.Move(mudfPath, hudfPath);
                }
            }
            finally
            {
                //処理終了ログ
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// ノイズ除去
        /// </summary>
        public void NoiseDispose(int speedUpDownDifferenceValue)
        {
            try
            {
                //処理開始ログ
                Log.MethodStart();


                //全SUDFファイルに対してのノイズ除去処理結果
                NoiseDisposeResult allNoiseDisposeResult = NoiseDisposeResult.NotFound;
                //各SUDFファイルに対してのノイズ除去処理結果
                NoiseDisposeResult sudfNoiseDisposeResult = NoiseDisposeResult.NotFound;
                // Holds the block-level result from DigitachoDataNoiseDispose. One block's Success
                // sets the file to Success, and one block's Failure stops that file.
                NoiseDisposeResult digitachoDataNoiseDisposeResult = NoiseDisposeResult.NotFound;

                try
                {
                    //未解析のSUDFファイルを検索する
                    string[] sudfPaths = new string[] { };
                    // The file layout matches division, but the fields are re-read here on their
                    // own, and the file is opened with the default read/write access so it can be
                    // written in place.
                    PathSettings pathSettings = ConfigData.Settings.Path;
                    foreach (string deviceFolderPath in pathSettings.readFolderPaths)
                    {
                        string[] folderSudfPaths = Directory.GetFiles(deviceFolderPath, "*.sudf");
                        int curLen = sudfPaths.Length;
                        Array.Resize(ref sudfPaths, curLen + folderSudfPaths.Length);
                        Array.Copy(folderSudfPaths, 0, sudfPaths, curLen, folderSudfPaths.Length);
                    }

                    // ファイルからデータ取得
                    Action<FileStream, byte[], int, int> readWrapper = (fs, array, offset, count) =>
                    {
                        int readTotalSize = fs.Read(array, offset, count);
                        if (readTotalSize != count)
                        {
                            throw new IOException(string.Format("Read size error: request byte count was {0}, but FileStream.Read() returns {1} bytes.", count, readTotalSize));
                        }
                    };

                    foreach (string sudfPath in sudfPaths)
                    {
                        // ファイルごとの結果を初期化
                        sudfNoiseDisposeResult = NoiseDisposeResult.NotFound;
                        // ファイルからデータ取得
                        using (var sudfFile = new FileStream(sudfPath, FileMode.Open))
                        {
                            // ファイルサイズ取得
                            byte[] fileSizeArray = new byte[4];
                            var readTotalSize = sudfFile.Read(fileSizeArray, 0, fileSizeArray.Length);
                            if (readTotalSize != fileSizeArray.Length)
                            {
                                if (readTotalSize == 0)
                                {
                                    //EoF
                                    continue;
                                }
                                throw new IOException(string.Format("Read size error: request byte count was {0}, but FileStream.Read() returns {1} bytes.", fileSizeArray.Length, readTotalSize));
                            }
                            //ここまでONLINEデジ解析のdivisionと同じ

                            int fileSize = BitConverter.ToInt32(fileSizeArray.Reverse().ToArray(), 0);

                            // ドライバー名取得
                            byte[] driverNameSizeArray = new byte[2];
                            readWrapper(sudfFile, driverNameSizeArray, 0, driverNameSizeArray.Length);
                            byte[] driverName = new byte[BitConverter.ToInt16(driverNameSizeArray.Reverse().ToArray(), 0)];
                            readWrapper(sudfFile, driverName, 0, driverName.Length);

                            // 車ナンバー取得
                            byte[] carNameSizeArray = new byte[2];
                            readWrapper(sudfFile, carNameSizeArray, 0, carNameSizeArray.Length);
                            byte[] carName = new byte[BitConverter.ToInt16(carNameSizeArray.Reverse().ToArray(), 0)];
                            readWrapper(sudfFile, carName, 0, carName.Length);

                            // デジNo取得取得
                            byte[] areaNameSizeArray = new byte[2];
                            readWrapper(sudfFile, areaNameSizeArray, 0, areaNameSizeArray.Length);
                            byte[] areaName = new byte[BitConverter.ToInt16(areaNameSizeArray.Reverse().ToArray(), 0)];
                            readWrapper(sudfFile, areaName, 0, areaName.Length);

                            // 固定値(0x88888888)
                            {
                                //読み飛ばすだけ
                                byte[] fixedData = new byte[4];
                                fixedData[0] = 0x88;
                                fixedData[1] = 0x88;
                                fixedData[2] = 0x88;
                                fixedData[3] = 0x88;
                                readWrapper(sudfFile, fixedData, 0, fixedData.Length); ;
                            }
                            //ここまでONLINEデジ解析のdivisionと同じ

                            // 次の2バイト確認
                            // デジデータの情報ヘッダーか、エンジンデータの情報ヘッダーかどうかで分岐
                            // 次の2バイト分前に戻す
                            byte[] nextByte = new byte[2];
                            nextByte[0] = 0x00;
                            nextByte[1] = 0x00;
                            readWrapper(sudfFile, nextByte, 0, nextByte.Length);

                            // Unlike division, a bad marker does not count as a failure; the file
                            // is skipped as NotFound and left as it is.
                            if ((nextByte[0] == 0x40 && nextByte[1] == 0x04) ||
                            (nextByte[0] == 0x40 && nextByte[1] == 0x08))
                            {
                                sudfFile.Seek(-2, SeekOrigin.Current);
                            }
                            else
                            {
                                continue;
                            }

                            // The blocks are walked while the running total is below fileSize. An
                            // overshoot just ends the loop, where division would report an error.
                            long dataPoint = 0;
                            // 各データ部取得
                            while (dataPoint < fileSize)
                            {
                                // PU情報はSkip
                                sudfFile.Seek(9, SeekOrigin.Current);

                                // データ種別情報をとる前にSkip
                                // データ管理コードはSkip
                                // 安全装置情報はSkip
                                // 初期化希望書き込みフラグはSkip
                                sudfFile.Seek(44, SeekOrigin.Current);

                                //デジタコ速度データか、それ以外か判定する
                                int dataSize = 0;
                                byte[] dataTypeBuf = new byte[1];
                                readWrapper(sudfFile, dataTypeBuf, 0, dataTypeBuf.Length);
                                // Only blocks whose type byte is 0xFA are checked for noise; the
                                // others are skipped using their size, with the same 9 + 73 + size
                                // accounting.
                                if (dataTypeBuf[0] == 0xFA)
                                {
                                    //データ種別情報を取ったら以下の情報はSkip。データ超過３種類の情報もSkip
                                    sudfFile.Seek(24, SeekOrigin.Current);// 24byte

                                    // デジ速度データダンプサイズ
                                    byte[] digiSpeedDataSize = new byte[4];
                                    readWrapper(sudfFile, digiSpeedDataSize, 0, digiSpeedDataSize.Length);
                                    dataSize = BitConverter.ToInt32(digiSpeedDataSize.Reverse().ToArray(), 0);
                                    if (dataSize < 0 || dataSize > MAX_OPER_DATA_SIZE)
                                    {
                                        sudfNoiseDisposeResult = NoiseDisposeResult.Failure;
                                        break;
                                    }

                                    // デジ速度データダンプサイズ分のバイナリを取得し、ノイズ除去
                                    byte[] floderBuf = new byte[dataSize];
                                    readWrapper(sudfFile, floderBuf, 0, floderBuf.Length);
                                    digitachoDataNoiseDisposeResult = DigitachoDataNoiseDispose(ref floderBuf, speedUpDownDifferenceValue);

                                    // Only Success writes the buffer back, so a block that had
                                    // some samples changed before it failed is not written.
                                    if (digitachoDataNoiseDisposeResult == NoiseDisposeResult.Success)
                                    {
                                        try
                                        {
                                            // ファイルを上書き
                                            sudfFile.Seek(floderBuf.Length * -1, SeekOrigin.Current);
                                            // Seeking back by the buffer length and writing the
                                            // same number of bytes changes only that block and
                                            // keeps the file length the same.
                                            sudfFile.Write(floderBuf, 0, floderBuf.Length);

                                            sudfNoiseDisposeResult = NoiseDisposeResult.Success;
                                        }
                                        catch
                                        {
                                            sudfNoiseDisposeResult = NoiseDisposeResult.Failure;
                                            break;
                                        }
                                    }
                                    else if (digitachoDataNoiseDisposeResult == NoiseDisposeResult.Failure)
                                    {
                                        sudfNoiseDisposeResult = NoiseDisposeResult.Failure;
                                        break;
                                    }
                                    else if (digitachoDataNoiseDisposeResult != NoiseDisposeResult.NotFound)
                                    {
                                        //不明なエラー
                                        throw new Exception(string.Format("本来、通ることが有り得ないルートを通った。(digitachoDataNoiseDisposeResultの結果)"));
                                    }
                                }
                                else
                                {
                                    //データ種別情報を取ったら以下の情報はSkip。データ超過３種類の情報もSkip
                                    sudfFile.Seek(24, SeekOrigin.Current);// 24byte

                                    // デジ速度データダンプサイズ
                                    byte[] digiSpeedDataSize = new byte[4];
                                    readWrapper(sudfFile, digiSpeedDataSize, 0, digiSpeedDataSize.Length);
                                    dataSize = BitConverter.ToInt32(digiSpeedDataSize.Reverse().ToArray(), 0);
                                    if (dataSize < 0 || dataSize > MAX_OPER_DATA_SIZE)
                                    {
                                        sudfNoiseDisposeResult = NoiseDisposeResult.Failure;
                                        break;
                                    }

                                    // データ部は読み飛ばす
                                    sudfFile.Seek(dataSize, SeekOrigin.Current);
                                }

                                // データ部以降から次のデータ部始まりまで
                                dataPoint += 9;
                                dataPoint += 73;
                                dataPoint += dataSize;
                            }
                        }

                        // sudfNoiseDisposeResult is reset at the start of each file, so a file with
                        // no spikes reports NotFound.
                        switch (sudfNoiseDisposeResult)
                        {
                            // A file that was checked but had no spikes gives NotFound and does
                            // not change the overall result.
                            case NoiseDisposeResult.NotFound: break;
                            case NoiseDisposeResult.Success:
                                allNoiseDisposeResult |= NoiseDisposeResult.Success; break;
                            case NoiseDisposeResult.Failure:
                                allNoiseDisposeResult |= NoiseDisposeResult.Failure;
                                Log.TraceLog.Write(sudfPath + "のノイズ除去処理が失敗した。", LogType.DeviceLog);
                                break;
                            default: throw new Exception(string.Format("本来、通ることが有り得ないルートを通った。(sudfNoiseDisposeResultの結果)"));
                        }

                    }
                }
                catch (Exception e)
                {
                    // Any exception, such as a read error or a file that cannot be opened, stops
                    // checking the remaining files and adds Failure.
                    Log.ErrorLog.Write(e);
                    allNoiseDisposeResult |= NoiseDisposeResult.Failure;
                }

                // Example: one file Success and another Failure gives 1 | 2 = SuccessAndFailure.
                // All files NotFound leaves NotFound.
                switch (allNoiseDisposeResult)
                {
                    case NoiseDisposeResult.NotFound: Log.TraceLog.Write("ノイズ除去を行うSUDFファイルが存在しなかった。", LogType.DeviceLog); break;
                    case NoiseDisposeResult.Success: Log.TraceLog.Write("すべてのSUDFファイルに対してノイズ除去が成功した。", LogType.DeviceLog); break;
                    case NoiseDisposeResult.Failure: Log.TraceLog.Write("すべてのSUDFファイルに対してノイズ除去が失敗した。", LogType.DeviceLog); break;
                    case NoiseDisposeResult.SuccessAndFailure: Log.TraceLog.Write("一部のSUDFファイルに対してノイズ除去が成功、一部のSUDFファイルに対してノイズ除去が失敗した。", LogType.DeviceLog); break;
                    default: Log.TraceLog.Write("予期しないエラーが発生した。", LogType.DeviceLog); break;
                }
            }
            finally
            {
                //処理終了ログ
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// Walks the buffer in 4-byte samples, stepping over embedded header blocks by their own
        /// sizes. A sample whose speed is higher than both the previous and the next sample by at
        /// least the threshold is replaced with the previous speed. Changes are made to the buffer
        /// in place. Returns Success if any sample changed, NotFound if none did, and Failure if an
        /// exception is caught.
        /// </summary>
        private NoiseDisposeResult DigitachoDataNoiseDispose(ref byte[] buf, int speedUpDownDifferenceValue)
        {
            //デジタコのオンラインデータに対してのノイズ除去処理結果
            NoiseDisposeResult result = NoiseDisposeResult.NotFound;

            try
            {
                // The given value is multiplied by 10 before comparing with the raw speed values.
                // Example: 50 becomes a threshold of 500.
                speedUpDownDifferenceValue = speedUpDownDifferenceValue * 10;

                int readIndex = 0;
                int getDataIndex = 0;
                int nextDataIndex = 0;
                while (readIndex < buf.Length)
                {
                    //1ブロックヘッダーが混じっているか
                    if (IsDataHeader1(buf, readIndex))
                    {
                        readIndex += DigiSpeedHeader1Info.MarshalSize;
                        continue;
                    }

                    //2ブロックヘッダーが混じっているか
                    if (IsDataHeader2(buf, readIndex))
                    {
                        readIndex += DigiSpeedHeader2Info.MarshalSize;
                        continue;
                    }

                    //ステータスフラグが立っているか
                    if (buf[readIndex + 1] == 0x00 || buf[readIndex + 1] == 0x01)
                    {
                        //変化後のデータ
                        nextDataIndex = readIndex + 4;
                        ushort nextSpeedData;
                        //もし、次のデータが残り4byteもない場合、次のデータを見ない。
                        if (nextDataIndex >= buf.Length ||
                            IsDataHeader1(buf, nextDataIndex) ||
                            IsDataHeader2(buf, nextDataIndex))
                        {
                            // A missing next sample, such as at the end of the buffer or just
                            // before a header, counts as 0, so only the rise from the previous
                            // sample can stop the replacement.
                            nextSpeedData = 0;
                        }
                        else if (buf[nextDataIndex + 1] == 0x00 || buf[nextDataIndex + 1] == 0x01)
                        {
                            nextSpeedData = getSpeedData(buf, nextDataIndex, 4, 2);
                        }
                        else
                        {
                            //次のデータが壊れているデータなので、オンライン取得処理では無視する
                            readIndex += 4;
                            // If the next sample is broken, the current one is not checked and is
                            // left unchanged.
                            continue;
                        }

                        //変化前のデータ
                        ushort backSpeedData;
                        // At the start of the buffer or right after a header there is no usable
                        // previous sample, so 0 is used.
                        if ((readIndex - 4) < 0)
                        {
                            backSpeedData = 0;
                        }
                        else if (readIndex - DigiSpeedHeader1Info.MarshalSize >= 0 && IsDataHeader1(buf, readIndex - DigiSpeedHeader1Info.MarshalSize))
                        {
                            backSpeedData = 0;
                        }
                        else if (readIndex - DigiSpeedHeader2Info.MarshalSize >= 0 && IsDataHeader2(buf, readIndex - DigiSpeedHeader2Info.MarshalSize))
                        {
                            backSpeedData = 0;
                        }
                        else
                        {
                            getDataIndex = readIndex - 4;
                            //ステータスフラグが0x00なら前のデータは使わない
                            if (buf[getDataIndex + 1] == 0x00)
                            {
                                backSpeedData = 0;
                            }
                            else
                            {
                                // Because changes are written into buf as the loop runs, the
                                // previous sample read here may already be a replaced value.
                                backSpeedData = getSpeedData(buf, getDataIndex, 4, 2);
                            }
                        }

                        //現在のデータ
                        ushort changeData = getSpeedData(buf, readIndex, 4, 2);

                        //前後のデータとの差がいずれも閾値以上ならノイズと判定
                        if (changeData - backSpeedData >= speedUpDownDifferenceValue &&
                            changeData - nextSpeedData >= speedUpDownDifferenceValue
                            )
                        {
                            //ノイズと判定。この場合はとりあえず前のデータに変えておく
                            setSpeedData(buf, readIndex, backSpeedData, 4, 2);
                            result = NoiseDisposeResult.Success;
                        }
                    }

                    // If fewer than four bytes remain at a checked sample, the index or the copy
                    // can throw, and the catch returns Failure.
                    readIndex += 4;
                }
                return result;
            }
            catch (Exception e)
            {
                Log.ErrorLog.Write(e);
                result = NoiseDisposeResult.Failure;
                return result;
            }
        }


        /// <summary>
        /// Reads bytes 2 and 3 of the 4-byte sample at the given index as a big-endian value and
        /// clears the top bit. Example: 0x83 0x20 gives 0x8320 &amp; 0x7FFF = 800.
        /// </summary>
        private ushort getSpeedData(byte[] buf, int getDataIndex, int digiSpeedDataSize, int speedDataSize)
        {
            byte[] digiSpeed = new byte[digiSpeedDataSize];
            byte[] speed = new byte[speedDataSize];
            Array.Copy(buf, getDataIndex, digiSpeed, 0, digiSpeedDataSize);
            Array.Copy(digiSpeed, 2, speed, 0, speedDataSize);

            return (ushort)(BitConverter.ToUInt16(speed.Reverse().ToArray(), 0) & 0b_0111_1111_1111_1111);
        }

        /// <summary>
        /// Writes a new speed into bytes 2 and 3 of the sample but keeps the old top bit. Example:
        /// the old value is 0x8320 and the new value 300 (0x012C) is written as 0x81 0x2C.
        /// </summary>
        private void setSpeedData(byte[] buf, int setDataIndex, ushort setSpeed, int digiSpeedDataSize, int speedDataSize)
        {
            byte[] digiSpeed = new byte[digiSpeedDataSize];
            byte[] speed = new byte[speedDataSize];
            Array.Copy(buf, setDataIndex, digiSpeed, 0, digiSpeedDataSize);
            Array.Copy(digiSpeed, 2, speed, 0, speedDataSize);

            ushort speedHeader = (ushort)(BitConverter.ToUInt16(speed.Reverse().ToArray(), 0) & 0b_1000_0000_0000_0000);

            // setSpeed comes from getSpeedData, or is 0, so its top bit is clear, and after the OR
            // only the kept top bit is set.
            setSpeed |= speedHeader;

            Array.Copy(BitConverter.GetBytes(setSpeed).Reverse().ToArray(), 0, buf, setDataIndex + 2, speedDataSize);
        }
    }
}
