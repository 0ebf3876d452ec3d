/*
 * Keeps a master list of code/name entries as a static in-memory list of CarData, mirrored by a
 * two-column CSV file in the configured data folder. Read rebuilds the list at startup and numbers
 * entries from Id 0. Add, Update, AddOrUpdate and Remove change the list first, then call Write to
 * rewrite the whole file, and undo their change when Write returns false. A successful Write also
 * replaces the list with a copy sorted by Code, so List enumerates in file order. Update and
 * Remove find entries by Id, while duplicate checks and Search go by Code.
 */
namespace TaltaNia
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.VisualBasic.FileIO;
    using System.IO;
    using System.Text;

    /// <summary>
    /// 車載器マスタのデータを扱うクラス
    /// </summary>
    public class CarData : BaseData
    {
        /// <summary>
        /// Every static member reads or changes this field; Read and Write assign new List objects
        /// to it, so List returns whichever list is current when it is read.
        /// </summary>
        private static List<CarData> list = new List<CarData>();  // 車載器マスタの保持リスト
        /// <summary>
        /// Incremented for every Id handed out, including adds that are later rolled back, so Ids
        /// are not reused until Read sets it back to 0.
        /// </summary>
        private static int nextId = 0;                            // 次のデータに付与するID
        /// <summary>
        /// Inclusive lower bound that CheckCodeRange compares with the ulong returned by
        /// DigiTachoUtils.ConvertDigitachoIDToUint64.
        /// </summary>
        private const ulong MinCode = 3472328296227680304;        // 車載器コードの範囲チェック用最小値
        /// <summary>
        /// Inclusive upper bound for the same CheckCodeRange comparison.
        /// </summary>
        private const ulong MaxCode = 8825501086245354106;        // 車載器コードの範囲チェック用最大値

        /// <summary>
        /// 車載器マスタのデータ件数が上限を超えているかどうか
        /// </summary>
        public static bool IsOverLimit { get; private set; } = false;

        /// <summary>
        /// 車載器マスタのデータリストへのアクセスを提供する
        /// </summary>
        public static IEnumerable<CarData> List { get { return list; } }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CarData()
        {
        }

        #region プロパティ

        /// <summary>
        /// ID
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// 車載器ID
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 送り出し責任者氏名
        /// </summary>
        public string Name { get; set; }

        #endregion プロパティ

        #region 内部処理

        /// <summary>
        /// マスタファイルに書き出し処理を行う
        /// </summary>
        /// <returns>結果</returns>
        private static bool Write()
        {
            // Any exception from building the path, opening the file or writing is logged and
            // turned into false, which every caller treats as the signal to roll back its change.
            try
            {
                Log.MethodStart();
                // The false argument makes StreamWriter overwrite the file, so each call writes
                // the entire master rather than appending to it.
                using (var writer = new StreamWriter(Path.Combine(ConfigData.Settings.Path.DataFolderFullPath, ConfigData.Settings.Path.CarMasterFile), false, Encoding.UTF8))
                {
                    // OrderBy is deferred, so the sort by Code runs once for the foreach and again
                    // for ToList below, both with the default string comparer.
                    var values = list.OrderBy(d => d.Code);
                    foreach (var v in values)
                    {
                        // データの書き出し処理を反復
                        writer.Write(CommonLib.ToCsvField(v.Code));
                        // A field holding a comma or a quote is quoted, so Read gets it back whole.
                        writer.Write(",");
                        // Each record is Code then Name, the same order Read takes from items[0]
                        // and items[1].
                        writer.Write(CommonLib.ToCsvField(v.Name));
                        writer.WriteLine();
                    }

                    // Keeps memory in the same order as the file; because this follows the loop,
                    // an exception while writing rows leaves the previous list object in place.
                    list = values.ToList();
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.ErrorLog.Write(ex);
                // The exception is not rethrown; callers only see false.
                return false;
            }
            finally
            {
                Log.MethodEnd();
            }
        }
        #endregion 内部処理

        #region データ操作

        /// <summary>
        /// マスタファイルからデータを読み込み保持リストを生成する
        /// ※起動時のみ使用を想定
        /// </summary>
        /// <returns>結果</returns>
        public static ReturnValue<Void> Read()
        {
            try
            {
                // Paired with Log.MethodEnd in the finally block, which runs on every return path,
                // including the early returns inside the loop.
                Log.MethodStart();
                // Resetting both means a second call replaces the master instead of adding to it;
                // on a ReadFailure partway through, rows read before the bad line stay in the
                // list, unsorted.
                nextId = 0;
                list.Clear();

                // Same path Write uses, so a file created here is the one later saves overwrite.
                var filePath = Path.Combine(ConfigData.Settings.Path.DataFolderFullPath, ConfigData.Settings.Path.CarMasterFile);
                if (!File.Exists(filePath))
                {
                    // ファイルが存在しない場合は、作成する
                    if (!Directory.Exists(ConfigData.Settings.Path.DataFolderFullPath))
                    {
                        // CreateDirectory also creates any missing parent folders.
                        Directory.CreateDirectory(ConfigData.Settings.Path.DataFolderFullPath);
                    }

                    // stream を経由しないと、ファイルハンドラが残ってしまうのでガードに置く
                    using (var stream = File.Create(filePath))
                    {
                    }
                }

                // TextFieldParser treats fields wrapped in double quotes as quoted by default,
                // which is how values escaped by CommonLib.ToCsvField come back with commas,
                // quotes or line breaks intact. A malformed line throws and ends in the catch
                // below as ReadFailure.
                using (var reader = new TextFieldParser(filePath, Encoding.UTF8))
                {
                    reader.TextFieldType = FieldType.Delimited;
                    reader.SetDelimiters(",");

                    int count = 0;
                    // A file just created above is empty, so the loop ends at once and Read
                    // returns None with an empty list.
                    while (!reader.EndOfData)
                    {
                        // Fields after the second are ignored.
                        var items = reader.ReadFields();

                        // 項目数が足りない場合は読み取りエラー
                        if (items.Length < 2)
                        {
                            Log.TraceLog.Write("項目数が足りない");
                            return ReturnValue.CreateDefault<Void>(ErrorCode.ReadFailure);
                        }

                        // 上限件数以上見つかったらデータを読み込まない
                        if (count >= Constants.RegistMaxNumber)
                        {
                            // The field-count check runs first, so a short line past the limit
                            // still fails the read. Example: with RegistMaxNumber rows loaded, a
                            // further one-field line returns ReadFailure instead of setting this
                            // flag.
                            IsOverLimit = true;
                            break;
                        }

                        // データクラスに処理を移譲
                        CarData data = new CarData();
                        // Ids follow line order in the file, starting at 0; the sort afterwards
                        // reorders entries but keeps their Ids.
                        data.Id = nextId++;
                        data.Code = items[0];
                        data.Name = items[1];

                        list.Add(data);
                        count++;
                    }
                }

                // 車載器ID順でソートする
                list = list.OrderBy(d => d.Code).ToList();

                return ReturnValue.CreateDefault<Void>(ErrorCode.None);
            }
            catch (Exception ex)
            {
                Log.ErrorLog.Write(ex);

                return ReturnValue.CreateDefault<Void>(ErrorCode.ReadFailure);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// データを追加する
        /// </summary>
        /// <param name="addData">追加するデータ</param>
        /// <returns>結果</returns>
        public static ReturnValue<int> Add(CarData addData)
        {
            try
            {
                Log.MethodStart(addData);
                // The limit is tested before duplicates. Example: with RegistMaxNumber entries
                // present, adding a code already in the list reports OverLimit, not Overlap.
                if (list.Count() >= Constants.RegistMaxNumber)
                {
                    return ReturnValue.CreateDefault<int>(ErrorCode.OverLimit);
                }
                else if (list.FindIndex(c => c.Code == addData.Code) > -1)
                {
                    // Codes are compared with string ==, an exact, case-sensitive match.
                    return ReturnValue.CreateDefault<int>(ErrorCode.Overlap);
                }
                else
                {
                    // データ追加
                    addData.Id = nextId++;
                    // The caller's own object is stored, so later changes made through the
                    // caller's reference also change the master.
                    list.Add(addData);

                    // ファイルに対する書き込みに失敗した場合はデータを戻す
                    if (!Write())
                    {
                        // Removes that same instance; the Id it took from nextId stays used.
                        list.Remove(addData);

                        return ReturnValue.CreateDefault<int>(ErrorCode.WriteFailure);
                    }

                    // On success the value is the entry count after the add.
                    return ReturnValue.Create(ErrorCode.None, list.Count());
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// データを更新する
        /// </summary>
        /// <param name="id">対象のデータのID</param>
        /// <param name="code">更新する車載器ID</param>
        /// <param name="name">更新する送り出し責任者氏名</param>
        /// <returns>結果</returns>
        public static ReturnValue<int> Update(int id, string code, string name)
        {
            try
            {
                Log.MethodStart(id, code, name);
                // Looked up by Id rather than Code, since the code is one of the values being
                // changed.
                var data = list.FirstOrDefault(c => c.Id == id);
                if (data == null)
                {
                    return ReturnValue.CreateDefault<int>(ErrorCode.NotFoundData);
                }
                else if (list.FindIndex(c => c.Code == code && c.Id != id) > -1)
                {
                    // The c.Id != id term excludes the entry being edited, so saving it with its
                    // current code is allowed, while taking another entry's code is refused.
                    return ReturnValue.CreateDefault<int>(ErrorCode.Overlap);
                }
                else
                {
                    // データを更新
                    var backupCode = data.Code;
                    var backupName = data.Name;
                    // The listed object is changed in place; a successful Write then moves it to
                    // its new sorted position.
                    data.Code = code;
                    data.Name = name;

                    // ファイルに対する書き込みに失敗した場合は、値を戻す
                    if (!Write())
                    {
                        // Both old values are restored on the same object, so a failed save leaves
                        // the entry as it was before the call.
                        data.Code = backupCode;
                        data.Name = backupName;

                        return ReturnValue.CreateDefault<int>(ErrorCode.WriteFailure);
                    }

                    return ReturnValue.Create(ErrorCode.None, list.Count);
                }
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// データを追加または更新する
        /// </summary>
        /// <param name="targetData">対象のデータ</param>
        /// <returns>結果</returns>
        public static ReturnValue<int> AddOrUpdate(CarData targetData)
        {
            try
            {
                Log.MethodStart(targetData);
                // Keyed on Code, not Id: a new code appends targetData itself, while a known code
                // only has its Name copied onto the existing entry.
                var data = list.FirstOrDefault(c => c.Code == targetData.Code);
                string backupName = string.Empty;
                if (data == null)
                {
                    // 上限件数チェック
                    if (list.Count() >= Constants.RegistMaxNumber)
                    {
                        return ReturnValue.CreateDefault<int>(ErrorCode.OverLimit);
                    }

                    // データ追加
                    targetData.Id = nextId++;
                    list.Add(targetData);
                }
                else
                {
                    // Example: an entry with the same code and the same name returns None with the
                    // current count and writes nothing.
                    if (data.Name == targetData.Name)
                    {
                        return ReturnValue.Create(ErrorCode.None, list.Count);
                    }

                    // データを更新
                    backupName = data.Name;
                    data.Name = targetData.Name;
                }

                // ファイルに対する書き込みに失敗した場合は、値を戻す
                if (!Write())
                {
                    // Whether data is null tells which branch ran above, so the rollback undoes
                    // only that change.
                    if (data == null)
                    {
                        // データ削除
                        list.Remove(targetData);
                    }
                    else
                    {
                        // データ更新
                        data.Name = backupName;
                    }

                    return ReturnValue.Create(ErrorCode.WriteFailure, 0);
                }

                return ReturnValue.Create(ErrorCode.None, list.Count);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// データを削除する
        /// </summary>
        /// <param name="removeData">削除するデータ</param>
        /// <returns>結果</returns>
        public static ReturnValue<int> Remove(CarData removeData)
        {
            try
            {
                Log.MethodStart(removeData);

                // 削除対象の位置を探す
                int index = list.FindIndex(c => c.Id == removeData.Id);
                // RemoveAt and Insert below both use this index.
                if (index == -1)
                {
                    // Matching goes by Id, so a different object carrying the same Id also removes
                    // the listed entry; no match means no write.
                    return ReturnValue.CreateDefault<int>(ErrorCode.NotFoundData);
                }

                // データの削除
                list.RemoveAt(index);

                // ファイルに対する書き込みに失敗した場合は、データを戻す
                if (!Write())
                {
                    // Example: if the entry was at index 2 and the save fails, removeData goes
                    // back at index 2, keeping the order of the last successful Write.
                    list.Insert(index, removeData);

                    return ReturnValue.CreateDefault<int>(ErrorCode.WriteFailure);
                }

                // 削除後の内部データ件数で上限超過を確認
                IsOverLimit = (list.Count > Constants.RegistMaxNumber);

                // IsOverLimit above is set only when more than RegistMaxNumber entries remain; the
                // value returned is the count after removal.
                return ReturnValue.Create(ErrorCode.None, list.Count);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// データを検索する
        /// </summary>
        /// <param name="code">検索する車載器ID</param>
        /// <returns>検索結果。該当するデータがない場合は、code に input を使った空データを返す。</returns>
        public static CarData Search(string code)
        {
            try
            {
                Log.MethodStart(code);
                // FirstOrDefault gives the earliest match in the current list order.
                var data = list.FirstOrDefault(c => c.Code == code);
                if (data == null)
                {
                    // The placeholder is not added to the list, so Search never changes the
                    // master.
                    data = new CarData();
                    data.Code = code;
                    data.Name = string.Empty;
                }

                return data;
            }
            finally
            {
                Log.MethodEnd();
            }
        }
        #endregion データ操作

        #region 外部処理
        /// <summary>
        /// コードの範囲をチェックする
        /// </summary>
        /// <param name="code">車載器ID</param>
        /// <param name="type">データ種別</param>
        /// <returns>正常なら true、不正なら false</returns>
        public static bool CheckCodeRange(string code, DigiTachoType type)
        {
            switch (type)
            {
                case DigiTachoType.SingleDriver:
                case DigiTachoType.QuadDriver:
                    // Only these two types are range-checked; the conversion from the code string
                    // is done by DigiTachoUtils.
                    ulong value = DigiTachoUtils.ConvertDigitachoIDToUint64(code);
                    // Both bounds are inclusive: a value equal to MinCode or MaxCode passes.
                    return ((MinCode <= value) && (value <= MaxCode));

                default:
                    // Every other type accepts any code.
                    return true;
            }
        }

        /// <summary>
        /// 対象コードを取得して一致しているかチェックする
        /// </summary>
        /// <param name="code">車載器ID</param>
        /// <returns>一致していれば true、一致していなければ false</returns>
        public bool IsMatchCode(string code) => Code == code;

        /// <summary>
        /// 文字列化する
        /// </summary>
        /// <param name="type">データ種別</param>
        /// <returns>文字列</returns>
        public string ToString(DigiTachoType type)
        {
            try
            {
                Log.MethodStart();

                // 名称がない場合
                if (string.IsNullOrEmpty(Name))
                {
                    switch (type)
                    {
                        case DigiTachoType.SingleDriver:
                        case DigiTachoType.QuadDriver:
                            // Example: with an empty Name and code "ABC", both types give the
                            // Unregistered text followed by " (ABC)".
                            return string.Format("{0} ({1})", Constants.Strings.Unregistered, this.Code);

                        default:
                            // Other types fall through to return Name as it is, even when empty.
                            break;
                    }
                }

                // 名称
                return this.Name;
            }
            finally
            {
                Log.MethodEnd();
            }
        }
        #endregion
    }
}
