/*
 * Keeps the crew master as a static in-memory list of CrewData with integer codes, backed by a
 * two-column CSV file in the configured data folder. Read rebuilds the list at startup, parses
 * each code with int.TryParse and numbers Ids from 0. Add, Update, AddOrUpdate and Remove edit the
 * list, call Write to rewrite the file, and restore the list when Write returns false. A
 * successful Write also reorders the list by Code. Update and Remove look entries up by Id, while
 * duplicate checks and Search go by Code, and ToString formats an entry using CheckCodeRange.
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
    /// 乗務員マスタのデータを扱うクラス
    /// </summary>
    public class CrewData : BaseData
    {
        /// <summary>
        /// Read and Write assign newly built lists here, so List always returns whichever list is
        /// current when it is read.
        /// </summary>
        private static List<CrewData> list = new List<CrewData>();    // 乗務員マスタの保持リスト
        /// <summary>
        /// Counts up for every Id handed out, including adds that are rolled back; only Read sets
        /// it back to 0.
        /// </summary>
        private static int nextId = 0;                                // 次のデータに付与するID

        /// <summary>
        /// 乗務員コードの下限値
        /// </summary>
        public const int MinCode = 0;

        /// <summary>
        /// 乗務員コードの上限値
        /// </summary>
        public const int MaxCode = 99999999;

        /// <summary>
        /// 乗務員マスタのデータ件数が上限を超えているかどうか
        /// </summary>
        public static bool IsOverLimit { get; private set; } = false;

        /// <summary>
        /// 乗務員マスタのデータリストへのアクセスを提供する
        /// </summary>
        public static IEnumerable<CrewData> List { get { return list; } }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CrewData()
        {
        }

        #region プロパティ

        /// <summary>
        /// ID
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// 乗務員コード
        /// </summary>
        public int Code { get; set; }

        /// <summary>
        /// 従業員氏名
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
            try
            {
                Log.MethodStart();
                // With append set to false the file is overwritten, so what is on disk is always
                // the full list.
                using (var writer = new StreamWriter(Path.Combine(ConfigData.Settings.Path.DataFolderFullPath, ConfigData.Settings.Path.CrewMasterFile), false, Encoding.UTF8))
                {
                    // Integer codes sort numerically. Example: codes 10, 9 and 100 are written as
                    // 9, 10, 100.
                    var values = list.OrderBy(d => d.Code);
                    foreach (var v in values)
                    {
                        // データの書き出し処理を反復
                        writer.Write(v.Code);
                        // A name holding a comma, a quote or a line break is quoted, so Read gets
                        // it back whole.
                        writer.Write(",");
                        // Code is a plain number and needs no quoting; only Name goes through
                        // ToCsvField.
                        writer.Write(CommonLib.ToCsvField(v.Name));
                        writer.WriteLine();
                    }

                    // Keeps the in-memory order the same as the file's; reached only after every
                    // row has been written.
                    list = values.ToList();
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.ErrorLog.Write(ex);
                // Errors are logged here and reported only as false; each caller undoes its own
                // change.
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
                // Paired with Log.MethodEnd in finally, which runs on every return, including the
                // early ones inside the loop.
                Log.MethodStart();
                nextId = 0;
                // Clearing first makes a second call replace the master rather than add to it.
                list.Clear();

                var filePath = Path.Combine(ConfigData.Settings.Path.DataFolderFullPath, ConfigData.Settings.Path.CrewMasterFile);
                if (!File.Exists(filePath))
                {
                    // ファイルが存在しない場合は、作成する
                    if (!Directory.Exists(ConfigData.Settings.Path.DataFolderFullPath))
                    {
                        Directory.CreateDirectory(ConfigData.Settings.Path.DataFolderFullPath);
                    }

                    // stream を経由しないと、ファイルハンドラが残ってしまうのでガードに置く
                    using (var stream = File.Create(filePath))
                    {
                    }
                }

                // TextFieldParser recognises double-quoted fields by default, matching how
                // ToCsvField escapes names.
                using (var reader = new TextFieldParser(filePath, Encoding.UTF8))
                {
                    reader.TextFieldType = FieldType.Delimited;
                    reader.SetDelimiters(",");
                    
                    int count = 0;
                    while (!reader.EndOfData)
                    {
                        var items = reader.ReadFields();

                        // 項目数が足りない場合は読み取りエラー
                        if (items.Length < 2)
                        {
                            Log.TraceLog.Write("項目数が足りない");
                            return ReturnValue.CreateDefault<Void>( ErrorCode.ReadFailure);
                        }

                        // 数値変換に失敗した場合は読み取りエラー
                        int code = 0;
                        // int.TryParse with the default integer style accepts surrounding
                        // whitespace and a leading sign, so a negative code loads even though
                        // CheckCodeRange rejects it.
                        if (!int.TryParse(items[0], out code))
                        {
                            Log.TraceLog.Write("コード変換失敗");
                            // Returning here leaves the rows read so far in the list and skips the
                            // sort below.
                            return ReturnValue.CreateDefault<Void>( ErrorCode.ReadFailure);
                        }

                        // 上限件数以上見つかったらデータを読み込まない
                        if (count >= Constants.RegistMaxNumber)
                        {
                            // Field-count and number checks come first, so a malformed line past
                            // the limit still fails the whole read.
                            IsOverLimit = true;
                            break;
                        }

                        // データクラスに処理を移譲
                        CrewData data = new CrewData();
                        // Ids follow line order in the file; the sort below keeps them attached to
                        // their entries.
                        data.Id = nextId++;
                        data.Code = code;
                        data.Name = items[1];

                        list.Add(data);
                        count++;
                    }
                }

                // 乗務員コード順でソートする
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
        public static ReturnValue<int> Add(CrewData addData)
        {
            try
            {
                Log.MethodStart(addData);
                // A full list reports OverLimit even when the code would also be a duplicate.
                if (list.Count() >= Constants.RegistMaxNumber)
                {
                    return ReturnValue.CreateDefault<int>(ErrorCode.OverLimit);
                }
                else if (list.FindIndex(c => c.Code == addData.Code) > -1)
                {
                    return ReturnValue.CreateDefault<int>(ErrorCode.Overlap);
                }
                else
                {
                    // データ追加
                    addData.Id = nextId++;
                    // The caller's object is stored as it is, so the caller keeps a live reference
                    // to the listed entry.
                    list.Add(addData);

                    // ファイルに対する書き込みに失敗した場合はデータを戻す
                    if (!Write())
                    {
                        // Takes out that same instance; its Id stays used.
                        list.Remove(addData);

                        return ReturnValue.Create<int>(ErrorCode.WriteFailure, 0);
                    }

                    // On success the value is the new entry count.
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
        /// <param name="code">更新する乗務員コード</param>
        /// <param name="name">更新する従業員氏名</param>
        /// <returns>結果</returns>
        public static ReturnValue<int> Update(int id, int code, string name)
        {
            try
            {
                Log.MethodStart(id, code, name);
                // Looked up by Id, since the code is one of the values being changed.
                var data = list.FirstOrDefault(c => c.Id == id);
                if (data == null)
                {
                    return ReturnValue.CreateDefault<int>(ErrorCode.NotFoundData);
                }
                else if (list.FindIndex(c => c.Code == code && c.Id != id) > -1)
                {
                    // Refused when another entry already has code; c.Id != id excludes the entry
                    // itself, so keeping its current code is allowed.
                    return ReturnValue.CreateDefault<int>(ErrorCode.Overlap);
                }
                else
                {
                    // データを更新
                    var backupCode = data.Code;
                    var backupName = data.Name;
                    // Changed in place; a successful Write then moves the entry to its new sorted
                    // position.
                    data.Code = code;
                    data.Name = name;

                    // ファイルに対する書き込みに失敗した場合は、値を戻す
                    if (!Write())
                    {
                        // Both fields go back to their earlier values on the same object.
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
        public static ReturnValue<int> AddOrUpdate(CrewData targetData)
        {
            try
            {
                Log.MethodStart(targetData);
                // Matching by Code: a new code appends targetData itself, while an existing one
                // only receives the Name.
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
                    if (data.Name == targetData.Name)
                    {
                        // An unchanged name leaves nothing to save, so the file is not rewritten
                        // and the count comes back with None.
                        return ReturnValue.Create(ErrorCode.None, list.Count);
                    }

                    // データを更新
                    backupName = data.Name;
                    data.Name = targetData.Name;
                }

                // ファイルに対する書き込みに失敗した場合は、値を戻す
                if (!Write())
                {
                    // Whether data is null still tells which branch ran, so only that change is
                    // undone.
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

                    // This failure result carries 0 as its value.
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
        public static ReturnValue<int> Remove(CrewData removeData)
        {
            try
            {
                Log.MethodStart(removeData);

                // 削除対象の位置を探す
                int index = list.FindIndex(c => c.Id == removeData.Id);
                if (index == -1)
                {
                    // Matching goes by Id only, so any object with the listed entry's Id removes
                    // it.
                    return ReturnValue.CreateDefault<int>(ErrorCode.NotFoundData);
                }

                // データの削除
                list.RemoveAt(index);

                // ファイルに対する書き込みに失敗した場合は、データを戻す
                if (!Write())
                {
                    // removeData is put back at the index where the matching Id was found, keeping
                    // the order of the last successful Write.
                    list.Insert(index, removeData);

                    return ReturnValue.CreateDefault<int>(ErrorCode.WriteFailure);
                }

                // 削除後の内部データ件数で上限超過を確認
                IsOverLimit = (list.Count > Constants.RegistMaxNumber);

                // IsOverLimit above turns true only when more than RegistMaxNumber entries remain.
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
        /// <param name="code">検索する乗務員コード</param>
        /// <returns>検索結果。該当するデータがない場合は、code に input を使った空データを返す。</returns>
        public static CrewData Search(int code)
        {
            try
            {
                Log.MethodStart(code);
                // FirstOrDefault returns the earliest match in the current list order.
                var data = list.FirstOrDefault(c => c.Code == code);
                if (data == null)
                {
                    // Not added to the list; the caller gets a detached object with the requested
                    // code and an empty name.
                    data = new CrewData();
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
        /// <param name="code">乗務員コード</param>
        /// <returns>正常なら true、不正なら false</returns>
        public static bool CheckCodeRange(int code) => (MinCode <= code && code <= MaxCode);

        /// <summary>
        /// 文字列化する
        /// </summary>
        /// <returns>文字列</returns>
        public override string ToString()
        {
            try
            {
                Log.MethodStart();
                // Out-of-range codes are shown as Unset whatever the name. Example: code -1 gives
                // "(" + the Unset text + ")".
                if (!CheckCodeRange(this.Code))
                {
                    return string.Format("({0})", Constants.Strings.Unset);
                }
                if (string.IsNullOrEmpty(Name))
                {
                    // D8 pads to eight digits, the width MaxCode allows. Example: code 1234 gives
                    // the Unregistered text followed by " (00001234)".
                    return string.Format("{0} ({1:D8})", Constants.Strings.Unregistered, Code);
                }
                return Name;
            }
            finally
            {
                Log.MethodEnd();
            }
        }
        #endregion
    }
}
