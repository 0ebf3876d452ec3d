/*
 * Reads, searches and rewrites a recorder unit's drive records, each held as a DriveData whose
 * OptionData is stored in a binary .aif file beside a .sdd image that shares the same base path.
 * LoadDigiTachoData takes parsed records from the unit through DigiTachoAccessor. For each record
 * it reuses or writes the .aif, erases the unit only after every record is stored, and then
 * registers crew and car masters. SearchDriveData walks dated folders, filters candidates by hex
 * fields in the file name before opening each .aif, and fills ElapsedTimeSpan from the end times
 * of all stored records. UpdateOptionFile may first move the .sdd/.aif pair to a name built from
 * the current OptionData, then rewrites the .aif at SavePath, which loading, searching or
 * CreateOptionFile must have set. readOptionFile and writeOptionFile share one field order, and
 * that order is the whole file format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using _ = TaltaNia.Void;

namespace TaltaNia
{
	/// <summary>
	/// 記録ユニットデータクラスです。
	/// </summary>
	public class DriveData : BaseData
	{
		/// <summary>
		/// Starts from the values parsed off the unit in LoadDigiTachoData, is replaced whole when
		/// an .aif already exists, and in SearchDriveData comes straight from the .aif.
		/// </summary>
		public OptionData OptionData { get; set; }
		/// <summary>
		/// Directory plus base file name without extension; ".aif" and ".sdd" are appended to it,
		/// and renameFiles supplies a new value after moving the files.
		/// </summary>
		public string SavePath { get; private set; }

		/// <summary>
		/// 記録ユニットデータを読み込みます。
		/// </summary>
		/// <param name="driveName">記録ユニットのドライブ名</param>
		/// <returns>成否</returns>
		public static ReturnValue<List<DriveData>> LoadDigiTachoData(string driveName)
		{
			try
			{
				Log.MethodStart(driveName);

				// アクセスクラスを介して記録ユニットデータを読み込む
				ReturnValue<DigiTachoParseDataInfo> retParseInfo = DigiTachoAccessor.LoadDigiTachoData(driveName);
				// NotFoundData and every other non-None code both end the load with no list; they
				// differ only in the trace message.
				if (retParseInfo.ReturnCode == ErrorCode.NotFoundData)
				{
					Log.TraceLog.Write($"Drive data not found.");
					return retParseInfo.WrapDefalut<List<DriveData>>();
				}
				else if (retParseInfo.ReturnCode != ErrorCode.None)
				{
					Log.TraceLog.Write($"DigiTachoAccessor.LoadDigiTachoData error. ret={retParseInfo.ReturnCode}");
					return retParseInfo.WrapDefalut<List<DriveData>>();
				}

				DigiTachoParseDataInfo parseInfo = retParseInfo.Value;

				List<DriveData> driveInfoList = new List<DriveData>();

				// 記録ユニットから読み込んだデータ分のクラスを生成し、リストに追加する
				foreach (var parseData in parseInfo.DataList)
				{
					DriveData driveData = new DriveData();

					// AssistantName and AreaName2 to AreaName8 are not set here; writeOptionFile
					// stores those null strings as empty strings.
					driveData.OptionData = new OptionData()
					{
						CreateTimestamp = parseData.ReadTimestamp,
						UpdateTimestamp = parseData.ReadTimestamp,
						DigiTachoType = parseData.DigiTachoType,
						ReadAdmin = parseData.ReadAdmin,
						ReadTimestamp = parseData.ReadTimestamp,
						DriveNo = parseData.DriveNo,
						DriverCode = parseData.DriverCode,
						DriverName = parseData.DriverName,
						AssistantCode = parseData.AssistantCode,
						CarCode = parseData.CarCode,
						CarName = parseData.CarName,
						DigiTachoID = parseData.DigiTachoID,
						RecStartTimestamp = parseData.RecStartTimestamp,
						RecStopTimestamp = parseData.RecStopTimestamp,
						RecTimeSpan = parseData.RecTimeSpan,
						DriveDaySpan = parseData.DriveDaySpan,
						RecStartDistance = parseData.RecStartDistance,
						RecStopDistance = parseData.RecStopDistance,
						DriveDistance = parseData.DriveDistance,
						DriveTimeSpan = parseData.DriveTimeSpan,
						MaxSpeed = parseData.MaxSpeed,
						MaxDriveTimeSpan = parseData.MaxDriveTimeSpan,
						AreaCode1 = parseData.AreaCode1,
						AreaName1 = parseData.AreaName1,
						AreaCode2 = parseData.AreaCode2,
						AreaCode3 = parseData.AreaCode3,
						AreaCode4 = parseData.AreaCode4,
						AreaCode5 = parseData.AreaCode5,
						AreaCode6 = parseData.AreaCode6,
						AreaCode7 = parseData.AreaCode7,
						AreaCode8 = parseData.AreaCode8,
						ElapsedTimeSpan = parseData.ElapsedTimeSpan,
					};

					// 記録ユニットのオプション情報ファイルが存在するか
					if (File.Exists(parseData.Path + ".aif"))
					{
						// 記録ユニットのオプション情報ファイルから読み込み、作業データを設定する
						ReturnValue<OptionData> retOptData = readOptionFile(parseData.Path + ".aif");
						// An existing .aif takes precedence over the values just parsed, so
						// previously saved option values are kept; its read failure is reported as
						// CreateFailure rather than ReadFailure.
						if (retOptData.ReturnCode != ErrorCode.None)
						{
							Log.TraceLog.Write($"ReadOptionFile error. ret={retOptData.ReturnCode}");
							return retOptData.WrapDefalut<List<DriveData>>(ErrorCode.CreateFailure);
						}

						driveData.OptionData = retOptData.Value;
						// SavePath is set directly only on this branch; on the other branch
						// CreateOptionFile sets it.
						driveData.SavePath = parseData.Path;
					}
					else
					{
						// 記録ユニット読み込みデータを元に作業データを設定する
						ReturnValue<_> retCrtOptFile = driveData.CreateOptionFile(parseData.Path, driveData.OptionData);
						// CreateOptionFile sets SavePath only when the write succeeds; a failure
						// stops the loop, leaving .aif files already written for earlier records
						// on disk and the unit not erased.
						if (retCrtOptFile.ReturnCode != ErrorCode.None)
						{
							Log.TraceLog.Write($"CreateOptionFile error. ret={retCrtOptFile.ReturnCode}");
							return retCrtOptFile.WrapDefalut<List<DriveData>>();
						}
					}

					driveInfoList.Add(driveData);
				}

				// 読み込み対象ドライブの記録ユニットデータを消去
				var retEraseDriveData = DigiTachoAccessor.EraseDriveData(parseInfo.DriveName, driveInfoList[0]);
				// Reaching the erase means every record has an .aif on disk; any earlier return
				// leaves the unit's data in place.
				if (retEraseDriveData.ReturnCode != ErrorCode.None)
				{
					Log.TraceLog.Write($"DigiTachoAccessor.EraseDriveData error. ret={retEraseDriveData.ReturnCode}");
					return retEraseDriveData.WrapDefalut<List<DriveData>>();
				}

				// 記録ユニットから読み込んだマスタ（乗務員と車輌）を各マスタリストに登録
				foreach (var parseData in parseInfo.DataList)
				{
					// Masters are registered only after the erase has succeeded; a blank name
					// skips the entry, and an out-of-range code skips it without any log.
					if (!string.IsNullOrWhiteSpace(parseData.DriverName))
					{
						CrewData driverData = new CrewData() { Code = parseData.DriverCode, Name = parseData.DriverName };
						if (CrewData.CheckCodeRange(parseData.DriverCode))
						{
							CrewData.AddOrUpdate(driverData);
						}
					}

					if (!string.IsNullOrWhiteSpace(parseData.CarName))
					{
						CarData carData = new CarData() { Code = parseData.CarCode, Name = parseData.CarName };
						// Car codes are range-checked per DigiTachoType, driver codes by code
						// alone.
						if (CarData.CheckCodeRange(parseData.CarCode, parseData.DigiTachoType))
						{
							CarData.AddOrUpdate(carData);
						}
					}
				}

				// ReturnCode is None here, since every other code returned earlier.
				return retParseInfo.Wrap(retParseInfo.ReturnCode, driveInfoList);
			}
			finally
			{
				Log.MethodEnd();
			}
		}

		/// <summary>
		/// Returns the records whose .aif/.sdd pair lies in a dated folder from seven days before
		/// BeginTimestamp through EndTimestamp and that pass the driver, car and period filters;
		/// the first unreadable .aif ends the search with its error.
		/// </summary>
		public static ReturnValue<List<DriveData>> SearchDriveData(SearchCondition searchCond)
		{
			try
			{
				Log.MethodStart(searchCond);

				// 読み込むフォルダー下にある全ファイルの修了日時リストを作成
				var recEndTimestampList = createRecEndTimestampList();

				// 書き込み日＋1日後までのファイルを検索するので読み込むフォルダー下に在る日付のフォルダーを全て検索
				List<DriveData> searchedList = new List<DriveData>();
				// The do-while checks at least one folder even when EndTimestamp precedes the
				// start date.
				DateTime targetDate = searchCond.BeginTimestamp.AddDays(-7);
				do
				{
					// One folder per day, named in yyyyMMdd form; a missing day is skipped and the
					// loop moves to the next.
					string recDataFolder = Path.Combine(ConfigData.Settings.Path.RecDataFolderFullPath, targetDate.ToString("yyyyMMdd"));
					if (!Directory.Exists(recDataFolder))
					{
						targetDate = targetDate.AddDays(1);
						continue;
					}

					foreach (string filePath in Directory.GetFiles(recDataFolder, "*.aif"))
					{
						// オプション情報ファイルと対となるSDカードイメージファイルが存在するか
						if (checkOptionDataFileName(filePath) && File.Exists(Path.ChangeExtension(filePath, ".sdd")))
						{
							// ファイル名のパース
							// 00：記録ユニット機器番号     02：乗務員コード       04：デジタコ装置ID   1A：車輌コード             1C：記録開始日時                     1E：記録終了日時
							// {1:X10}_{2:X10}_{3:X16}_{4:X10}_{5:1{yyyyMMddhhmmss}Ticks / 10}_{6:{yyyyMMddhhmmss}Ticks / 10}
							var fileNameSplit = Path.GetFileNameWithoutExtension(filePath).Split('_');
							// {1:X10}
							int driverCode = 0;
							// {4:X10}
							int carCode = 0;
							// {5:1{yyyyMMddhhmmss}Ticks / 10}
							long recStartTimestampBCD = 0;
							// {6:{yyyyMMddhhmmss}Ticks / 10}
							long recEndTimestampBCD = 0;
							// Segments 1, 3, 4 and 5 hold driver code, car-code hash, start time
							// and end time; segments 0 and 2 are not read here, and a segment that
							// fails to parse drops the file without a log entry.
							if (int.TryParse(fileNameSplit[1], System.Globalization.NumberStyles.HexNumber, null, out driverCode)
								&& int.TryParse(fileNameSplit[3], System.Globalization.NumberStyles.HexNumber, null, out carCode)
								&& long.TryParse(fileNameSplit[4], System.Globalization.NumberStyles.HexNumber, null, out recStartTimestampBCD)
								&& long.TryParse(fileNameSplit[5], System.Globalization.NumberStyles.HexNumber, null, out recEndTimestampBCD))
							{
								// 記録開始・終了日時
								DateTime recStartTimestamp = new DateTime(recStartTimestampBCD * 1000000);
								// The name stores Ticks / 1,000,000, i.e. tenths of a second; e.g.
								// 12,345,678,901 ticks is written as 0000003039 (12,345) and read
								// back as 12,345,000,000 ticks, dropping the remainder.
								DateTime recEndTimestamp = new DateTime(recEndTimestampBCD * 1000000);

								// 乗務員コードで検索
								if (searchCond.DriverCode >= 0 && driverCode != searchCond.DriverCode)
								{
									// A negative DriverCode in the condition disables the driver
									// filter.
									continue;
								}

								// 車輌コードで検索
								if (!string.IsNullOrEmpty(searchCond.CarCode))
								{
									// Comparing against the hash in the name skips nonmatching
									// files without opening them; equal hashes are confirmed
									// against the stored CarCode below, because different codes
									// can share a hash.
									if (carCode != GetCarCodeHash(searchCond.CarCode))
									{
										continue;
									}
								}

								// 指定期間外?
								if (searchCond.BeginTimestamp > recEndTimestamp)
								{
									// Only records ending before BeginTimestamp are dropped; no
									// upper bound is applied to the end time, so the folder range
									// alone limits the late side.
									continue;
								}

								// データ設定
								DriveData driveData = new DriveData();
								// オプション情報をファイルから読み込む
								ReturnValue<OptionData> retOptData = readOptionFile(filePath);
								// One unreadable .aif aborts the whole search and discards matches
								// already collected.
								if (retOptData.ReturnCode != ErrorCode.None)
								{
									return retOptData.WrapDefalut<List<DriveData>>();
								}
								// The stored ElapsedTimeSpan is replaced below by a value
								// recomputed from the file list, and SavePath is rebuilt from this
								// file's own location.
								driveData.OptionData = retOptData.Value;

								// 車輌コード絞込み
								if (!string.IsNullOrEmpty(searchCond.CarCode))
								{
									// Exact match on the stored code, after the hash check above
									// let the file through.
									if (searchCond.CarCode != driveData.OptionData.CarCode)
									{
										continue;
									}
								}

								// 前回運転
								driveData.OptionData.ElapsedTimeSpan = getElapsedTimeSpan(recEndTimestampList, driverCode, recStartTimestamp);

								// 保存先パス
								driveData.SavePath = Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath));

								searchedList.Add(driveData);
							}
						}
					}

					targetDate = targetDate.AddDays(1);
				} while (targetDate <= searchCond.EndTimestamp);

				// None with an empty list means no folder or file matched.
				return ReturnValue.Create(ErrorCode.None, searchedList);
			}
			finally
			{
				Log.MethodEnd();
			}
		}

		/// <summary>
		/// Pass-through to DigiTachoAccessor with entry and exit logging; the accessor's result is
		/// returned unchanged.
		/// </summary>
		public static ReturnValue<_> CreateTimeSetting(string driveName, DateTime resetTimestamp)
		{
			try
			{
				Log.MethodStart(driveName, resetTimestamp);

				return DigiTachoAccessor.CreateTimeSetting(driveName, resetTimestamp);
			}
			finally
			{
				Log.MethodEnd();
			}
		}

		public static ReturnValue<int> GetDriverCode(string driveName)
		{
			try
			{
				Log.MethodStart(driveName);

				DigiTachoAccessor accessor = new DigiTachoAccessor();
				return accessor.GetDriverCode(driveName);
			}
			finally
			{
				Log.MethodEnd();
			}
		}

		public static ReturnValue<_> InitializeCard(string driveName, int driveCode)
		{
			try
			{
				Log.MethodStart(driveName, driveCode);

				return DigiTachoAccessor.InitializeCard(driveName, driveCode);
			}
			finally
			{
				Log.MethodEnd();
			}
		}

		/// <summary>
		/// Unlike the neighbouring wrappers, this one does no entry or exit logging.
		/// </summary>
		public static ReturnValue<_> CheckCardInsertion(string driveName)
		{
			return DigiTachoAccessor.CheckCardInsertion(driveName);
		}

		/// <summary>
		/// Instance method, but it works on the driveData argument, not on this object.
		/// </summary>
		public ReturnValue<MeasurementDataInfo> GetMeasurementData(DriveData driveData)
		{
			try
			{
				Log.MethodStart(driveData);

				DigiTachoAccessor accessor = new DigiTachoAccessor();
				return accessor.GetMeasurementData(driveData);
			}
			finally
			{
				Log.MethodEnd();
			}
		}

		public ReturnValue<_> UpdateOptionFile(bool isNeedRename)
		{
			try
			{
				Log.MethodStart(isNeedRename);

				// Set before any rename or write, so the new timestamp is what ends up in the
				// .aif.
				this.OptionData.UpdateTimestamp = DateTime.Now;

				// The rename builds the new name from the current OptionData, so changed codes or
				// times show up in the file name.
				if (isNeedRename)
				{
					ReturnValue<string> retRename = renameFiles();
					if (retRename.ReturnCode != ErrorCode.None)
					{
						return retRename.WrapDefalut<_>();
					}

					// SavePath changes only after a successful rename; on failure nothing is
					// written and the old path stays.
					SavePath = retRename.Value;
				}

				// Overwrites the existing .aif at SavePath in full.
				ReturnValue<_> retWrite = writeOptionFile(SavePath, this.OptionData);
				if (retWrite.ReturnCode != ErrorCode.None)
				{
					return retWrite;
				}

				return ReturnValue.CreateDefault<_>(ErrorCode.None);
			}
			finally
			{
				Log.MethodEnd();
			}
		}

		/// <summary>
		/// Reads the .aif at path (extension included) field by field in exactly the order
		/// writeOptionFile writes them; any exception, such as a missing or truncated file, is
		/// logged and becomes ReadFailure with a default value.
		/// </summary>
		internal static ReturnValue<OptionData> readOptionFile(string path)
		{
			try
			{
				Log.MethodStart(path);

				OptionData optData = new OptionData();

				// 読みこみ
				using (MemoryStream mStrm = new MemoryStream(File.ReadAllBytes(path)))
				{
					using (BinaryReader bReader = new BinaryReader(mStrm))
					{
						// The version is read only to advance past it; its value is not checked.
						int version = bReader.ReadInt32();

						optData.CreateTimestamp = new DateTime(bReader.ReadInt64());
						optData.UpdateTimestamp = new DateTime(bReader.ReadInt64());
						optData.DigiTachoType = (DigiTachoType)bReader.ReadInt32();
						// ReadString reads the length-prefixed form that
						// BinaryWriter.Write(string) produces.
						optData.ReadAdmin = bReader.ReadString();
						optData.ReadTimestamp = new DateTime(bReader.ReadInt64());
						optData.DriveNo = bReader.ReadInt32();
						optData.DriverCode = bReader.ReadInt32();
						optData.DriverName = bReader.ReadString();
						optData.AssistantCode = bReader.ReadInt32();
						optData.AssistantName = bReader.ReadString();
						optData.CarCode = bReader.ReadString();
						optData.CarName = bReader.ReadString();
						optData.DigiTachoID = bReader.ReadUInt64();
						optData.RecStartTimestamp = new DateTime(bReader.ReadInt64());
						optData.RecStopTimestamp = new DateTime(bReader.ReadInt64());
						optData.RecTimeSpan = new TimeSpan(bReader.ReadInt64());
						optData.RecStartDistance = bReader.ReadInt32();
						optData.RecStopDistance = bReader.ReadInt32();
						optData.DriveDistance = bReader.ReadInt32();
						optData.DriveTimeSpan = new TimeSpan(bReader.ReadInt64());
						optData.MaxSpeed = bReader.ReadInt32();
						optData.MaxDriveTimeSpan = new TimeSpan(bReader.ReadInt64());
						optData.AreaCode1 = bReader.ReadInt32();
						optData.AreaName1 = bReader.ReadString();
						optData.AreaCode2 = bReader.ReadInt32();
						optData.AreaName2 = bReader.ReadString();
						optData.AreaCode3 = bReader.ReadInt32();
						optData.AreaName3 = bReader.ReadString();
						optData.AreaCode4 = bReader.ReadInt32();
						optData.AreaName4 = bReader.ReadString();
						optData.AreaCode5 = bReader.ReadInt32();
						optData.AreaName5 = bReader.ReadString();
						optData.AreaCode6 = bReader.ReadInt32();
						optData.AreaName6 = bReader.ReadString();
						optData.AreaCode7 = bReader.ReadInt32();
						optData.AreaName7 = bReader.ReadString();
						optData.AreaCode8 = bReader.ReadInt32();
						optData.AreaName8 = bReader.ReadString();
						optData.DriveDaySpan = new TimeSpan(bReader.ReadInt64());
						// Last field; a new field has to be added at the same position in both
						// this method and writeOptionFile.
						optData.ElapsedTimeSpan = new TimeSpan(bReader.ReadInt64());
					}
				}

				return ReturnValue.Create(ErrorCode.None, optData);
			}
			catch (Exception ex)
			{
				Log.ErrorLog.Write(ex);
				return ReturnValue.CreateDefault<OptionData>(ErrorCode.ReadFailure);
			}
			finally
			{
				Log.MethodEnd();
			}

		}

		/// <summary>
		/// Takes the path without extension, appends .aif, and replaces any existing file
		/// (FileMode.Create) with the full field list; exceptions become WriteFailure.
		/// </summary>
		private static ReturnValue<_> writeOptionFile(string savePath, OptionData optData)
		{
			try
			{
				Log.MethodStart(savePath, optData);

				savePath += ".aif";

				// 書込み
				using (FileStream strm = new FileStream(savePath, FileMode.Create, FileAccess.Write))
				{
					using (BinaryWriter bWriter = new BinaryWriter(strm))
					{
						// 1ファイルバージョン
						bWriter.Write((int)1);
						// DateTime and TimeSpan values are stored as raw Ticks and rebuilt with
						// their constructors on read.
						bWriter.Write(optData.CreateTimestamp.Ticks);
						bWriter.Write(optData.UpdateTimestamp.Ticks);
						bWriter.Write((int)optData.DigiTachoType);
						// Null strings are written as empty strings so ReadString can read them
						// back; they return as empty, not null.
						bWriter.Write(optData.ReadAdmin ?? string.Empty);
						bWriter.Write(optData.ReadTimestamp.Ticks);
						bWriter.Write(optData.DriveNo);
						bWriter.Write(optData.DriverCode);
						bWriter.Write(optData.DriverName ?? string.Empty);
						bWriter.Write(optData.AssistantCode);
						bWriter.Write(optData.AssistantName ?? string.Empty);
						bWriter.Write(optData.CarCode);
						bWriter.Write(optData.CarName ?? string.Empty);
						bWriter.Write(optData.DigiTachoID);
						bWriter.Write(optData.RecStartTimestamp.Ticks);
						bWriter.Write(optData.RecStopTimestamp.Ticks);
						bWriter.Write(optData.RecTimeSpan.Ticks);
						bWriter.Write(optData.RecStartDistance);
						bWriter.Write(optData.RecStopDistance);
						bWriter.Write(optData.DriveDistance);
						bWriter.Write(optData.DriveTimeSpan.Ticks);
						bWriter.Write(optData.MaxSpeed);
						bWriter.Write(optData.MaxDriveTimeSpan.Ticks);
						bWriter.Write(optData.AreaCode1);
						bWriter.Write(optData.AreaName1 ?? string.Empty);
						bWriter.Write(optData.AreaCode2);
						bWriter.Write(optData.AreaName2 ?? string.Empty);
						bWriter.Write(optData.AreaCode3);
						bWriter.Write(optData.AreaName3 ?? string.Empty);
						bWriter.Write(optData.AreaCode4);
						bWriter.Write(optData.AreaName4 ?? string.Empty);
						bWriter.Write(optData.AreaCode5);
						bWriter.Write(optData.AreaName5 ?? string.Empty);
						bWriter.Write(optData.AreaCode6);
						bWriter.Write(optData.AreaName6 ?? string.Empty);
						bWriter.Write(optData.AreaCode7);
						bWriter.Write(optData.AreaName7 ?? string.Empty);
						bWriter.Write(optData.AreaCode8);
						bWriter.Write(optData.AreaName8 ?? string.Empty);
						bWriter.Write(optData.DriveDaySpan.Ticks);
						bWriter.Write(optData.ElapsedTimeSpan.Ticks);
					}
				}

				return ReturnValue.CreateDefault<_>(ErrorCode.None);	// 成功返却
			}
			catch (Exception ex)
			{
				Log.ErrorLog.Write(ex);
				return ReturnValue.CreateDefault<_>(ErrorCode.WriteFailure);	// 失敗返却
			}
			finally
			{
				Log.MethodEnd();
			}
		}

		/// <summary>
		/// オプション情報ファイルの命名法則に従っているか
		/// </summary>
		/// <param name="filePath">ファイル名</param>
		/// <returns>ファイル名規定フォーマット適合性</returns>
		private static bool checkOptionDataFileName(string filePath)
		{
			// Accepts base names of six underscore-separated hex fields, ten digits each except
			// the third, which has sixteen, e.g.
			// 0000000001_0000000002_0000000000000003_0000000004_0000000005_0000000006; directory
			// and extension are ignored.
			try
			{
				Log.MethodStart(filePath);

				// ファイルパスから拡張子を除いたファイル名を取得
				var fileNameSplit = Path.GetFileNameWithoutExtension(filePath).Split('_');
				if (fileNameSplit.Length != 6)  // アンスコ区切りで6つ
				{
					return false;
				}

				bool result = true;
				for (int i = 0; i < fileNameSplit.Length; ++i)
				{
					//  2桁目は16、他は10のハッシュ値文字列と規定する 
					int hashValLength = (i != 2) ? 10 : 16;

					if (fileNameSplit[i].Length != hashValLength)
					{
						result = false;
						break;
					}

					// 0x0123456789ABCDEFのチェック
					string hexText = fileNameSplit[i];
					foreach (char c in hexText)
					{
						// This break leaves only the character loop, but result is already false,
						// so the method still returns false.
						if (!Uri.IsHexDigit(c))
						{
							result = false;
							break;
						}
					}
				}

				return result;
			}
			finally
			{
				Log.MethodEnd();
			}
		}

		/// <summary>
		/// ファイル名よりファイルの終了日時リストを作成する
		/// </summary>
		/// <returns>終了日時リスト</returns>
		private static List<Tuple<int, DateTime>> createRecEndTimestampList()
		{
			// Collects (driver code, end time) from every valid .aif/.sdd pair in all subfolders
			// using only the file name, so no .aif is opened; getElapsedTimeSpan scans this list
			// once per matching record.
			try
			{
				Log.MethodStart();

				List<Tuple<int, DateTime>> recEndTimestampList = new List<Tuple<int, DateTime>>();

				// 読み込むフォルダー下にある全ファイルの終了日時、乗務員コードリスト作成
				foreach (string filePath in Directory.GetFiles(ConfigData.Settings.Path.RecDataFolderFullPath, "*.aif", SearchOption.AllDirectories))
				{
					// オプション情報とSDカードイメージファイルが揃っていなければスルー
					if (!checkOptionDataFileName(filePath) || !File.Exists(Path.ChangeExtension(filePath, ".sdd")))
					{
						continue;
					}

					// ファイル名のパース
					// 00：記録ユニット機器番号     02：乗務員コード       04：デジタコ装置ID   1A：車輌コード             1C：記録開始日時                     1E：記録終了日時
					// {1:X10}_{2:X10}_{3:X16}_{4:X10}_{5:1{yyyyMMddhhmmss}Ticks / 10}_{6:{yyyyMMddhhmmss}Ticks / 10}
					var fileNameSplit = Path.GetFileNameWithoutExtension(filePath).Split('_');
					// {1:X10}
					int driverCode = int.Parse(fileNameSplit[1], System.Globalization.NumberStyles.HexNumber);
					// {6:{yyyyMMddhhmmss}Ticks / 10}
					long recEndTimestampBCD = long.Parse(fileNameSplit[5], System.Globalization.NumberStyles.HexNumber);
					// 記録終了日時
					DateTime recEndTimestamp = new DateTime(recEndTimestampBCD * 1000000);

					// The end time is rebuilt with the same ×1,000,000 used in SearchDriveData.
					recEndTimestampList.Add(Tuple.Create(driverCode, recEndTimestamp));
				}

				return recEndTimestampList;
			}
			finally
			{
				Log.MethodEnd();
			}
		}

		/// <summary>
		/// 経過運転時間を算出する
		/// </summary>
		/// <param name="list">終了日時リスト</param>
		/// <param name="driverCode">運転乗務員コード</param>
		/// <param name="recStartTimestamp">記録開始日時</param>
		/// <returns>経過運転時間</returns>
		private static TimeSpan getElapsedTimeSpan(List<Tuple<int, DateTime>> list, int driverCode, DateTime recStartTimestamp)
		{
			try
			{
				Log.MethodStart();

				// For driver 5 with stored ends at 08:00 and 12:00 and a start at 13:00, both ends
				// qualify and the result is 13:00 − 12:00 = 1 hour; an end equal to the start is
				// excluded, and with no earlier end the result stays TimeSpan.Zero.
				TimeSpan elapsedTimeSpan = new TimeSpan();
				// 同じ運転乗務員のファイルのうち、自身の記録開始日時より前のファイルを抽出
				var driverList = list.Where((t) => t.Item1 == driverCode && t.Item2 < recStartTimestamp);
				if (driverList.Any())
				{
					// 最終走行日
					DateTime prevTimestamp = driverList.Max((t) => t.Item2);
					// 最終走行日からの経過時間算出
					elapsedTimeSpan = recStartTimestamp - prevTimestamp;
				}

				return elapsedTimeSpan;
			}
			finally
			{
				Log.MethodEnd();
			}
		}

		/// <summary>
		/// SavePath is assigned only after a successful write, so a failed write leaves it
		/// unchanged.
		/// </summary>
		private ReturnValue<_> CreateOptionFile(string savePath, OptionData optData)
		{
			try
			{
				Log.MethodStart(savePath, optData);

				var retCreateFile = writeOptionFile(savePath, optData);
				if (retCreateFile.ReturnCode == ErrorCode.None)
				{
					SavePath = savePath;
				}

				return retCreateFile;
			}
			finally
			{
				Log.MethodEnd();
			}
		}

		/// <summary>
		/// ファイル名に入れる車輌コードのハッシュ値を求める。
		/// string.GetHashCode は実行環境や実行ごとに変わりうるので、
		/// 固定の計算式（1文字ごとに31倍して文字コードを加える）で求める。
		/// </summary>
		/// <param name="carCode">車輌コード</param>
		/// <returns>ハッシュ値</returns>
		internal static int GetCarCodeHash(string carCode)
		{
			try
			{
				Log.MethodStart(carCode);

				// For "AB": 0×31+65 = 65, then 65×31+66 = 2081; an empty code gives 0, and
				// unchecked lets long codes wrap instead of throwing.
				int hash = 0;
				foreach (char c in carCode)
				{
					hash = unchecked(hash * 31 + c);
				}

				return hash;
			}
			finally
			{
				Log.MethodEnd();
			}
		}

		/// <summary>
		/// Returns the new path without extension. Only the Micro and OnlineMicro types are
		/// renamed. For other types the current path is returned unchanged.
		/// </summary>
		private ReturnValue<string> renameFiles()
		{
			try
			{
				Log.MethodStart();

				string savePath = SavePath;
				// デジタルタコグラフアプリケーション製品仕様書 - 別紙1：データファイル仕様概説本体 第3版.pdf : 1.7.2.2 車載器データを格納するファイルの命名法則
				// 自社機器はオンライン記録や分割記録をサポートしていないので「0x00：0x03」に該当する
				if (OptionData.DigiTachoType == DigiTachoType.Micro || OptionData.DigiTachoType == DigiTachoType.OnlineMicro)
				{
					// SDカードイメージファイルとオプション情報ファイルのパスを決定
					string sdCardImageFilePath = SavePath + ".sdd";
					string extraOptionFilePath = SavePath + ".aif";

					// デジタコモニター、マイクロのオプション情報ファイルは終了時のデータを使って命名することになっている
					string renamedFileDirPath = Path.GetDirectoryName(SavePath);
					// Field widths match checkOptionDataFileName: X16 for the ulong ID and X10
					// elsewhere; the times are Ticks / 1,000,000, which for present-day dates
					// (about 6.4×10^11) fits in ten hex digits.
					string renamedFileBaseName = string.Format
														("{0:X10}_{1:X10}_{2:X16}_{3:X10}_{4:X10}_{5:X10}",
															OptionData.DriveNo,
															OptionData.DriverCode, OptionData.DigiTachoID, GetCarCodeHash(OptionData.CarCode),
															OptionData.RecStartTimestamp.Ticks / 1000000, OptionData.RecStopTimestamp.Ticks / 1000000);
					string sdCardImageFilePathAfter = Path.Combine(renamedFileDirPath, renamedFileBaseName) + ".sdd";
					string extraOptionFilePathAfter = Path.Combine(renamedFileDirPath, renamedFileBaseName) + ".aif";

					// Rename先のファイルが存在していないか確認
					if (File.Exists(sdCardImageFilePathAfter) || File.Exists(extraOptionFilePathAfter))
					{
						// Checked before either file moves, so a clash leaves both in place; an
						// unchanged name also ends here, because the targets are then the current
						// files.
						Log.TraceLog.Write($"There is after rename files. ssd={sdCardImageFilePathAfter}, aif={extraOptionFilePathAfter}");
						return ReturnValue.CreateDefault<string>(ErrorCode.ExistsFile);
					}

					// 記録ユニットのSDカードイメージファイルを、命名法則に従って命名する
					File.Move(sdCardImageFilePath, sdCardImageFilePathAfter);
					// 記録ユニットのオプション情報ファイルを、命名法則に従って命名する
					File.Move(extraOptionFilePath, extraOptionFilePathAfter);

					// 更新後の保存先情報取得
					savePath = Path.Combine(renamedFileDirPath, Path.GetFileNameWithoutExtension(extraOptionFilePathAfter));
				}

				return ReturnValue.Create(ErrorCode.None, savePath);
			}
			catch (Exception ex)
			{
				// Exceptions from the moves, including a missing .sdd or .aif, are logged and
				// returned as RenameFailure.
				Log.ErrorLog.Write(ex);
				return ReturnValue.CreateDefault<string>(ErrorCode.RenameFailure);
			}
			finally
			{
				Log.MethodEnd();
			}
		}
	}
}
