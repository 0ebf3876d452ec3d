/*
 * Holds the area list in memory and mirrors it to a comma-separated master file of "code,name"
 * rows in the data folder. Read rebuilds the list from the file, validating that each code is an
 * integer. Add, Update and Remove edit the list, rewrite the whole file through Write, and undo
 * the in-memory edit if the write fails. Codes are unique, and the list is kept sorted by code.
 * Search and ToString turn a code into display text, substituting placeholder forms for unknown or
 * out-of-range codes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace TaltaNia
{
    /// <summary>
    /// マスターファイルの地区情報
    /// </summary>
    public class AreaData : BaseData
    {
        #region 定数

        /// <summary>
        /// Inclusive bounds used by CheckCodeRange, which ToString relies on.
        /// </summary>
        private const int MinCode = 0;
        private const int MaxCode = 9999;

        #endregion

        #region プロパティ

        /// <summary>
        /// 通常のマスターファイルの行数 (上限超過)
        /// </summary>
        public static bool IsOverLimit { get; private set; }

        /// <summary>
        /// ID
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// 地区コード
        /// </summary>
        public int Code { get; set; }

        /// <summary>
        /// 地区名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// リストの読み取り専用プロパティ
        /// </summary>
        public static IEnumerable<AreaData> List { get { return list; } }

        #endregion

        #region メンバ変数

        /// <summary>
        /// リスト
        /// </summary>
        private static List<AreaData> list = new List<AreaData>();
        /// <summary>
        /// Session Id counter, reset by Read and advanced by Read and Add. Ids are not saved to the
        /// file.
        /// </summary>
        private static int nextId = 0;

        #endregion

        #region 関数

        /// <summary>
        /// 地区マスターファイルを作成する。
        /// </summary>
        private static bool Write()
        {
            try
            {
                Log.MethodStart();

                // append is false, so each call rewrites the file from the full list.
                using (StreamWriter sw = new StreamWriter(Path.Combine(ConfigData.Settings.Path.DataFolderFullPath, ConfigData.Settings.Path.AreaMasterFile), false, Encoding.UTF8))
                {
                    // Rows are written in ascending code order. This lazy query runs again in
                    // ToList below.
                    var tmpData = list.OrderBy(d => d.Code);

                    // マスターファイルの情報を書く
                    foreach (AreaData data in tmpData)
                    {
                        // The code is written as a plain decimal integer, followed by the name as
                        // the second field.
                        sw.Write(data.Code);
                        sw.Write(",");
                        sw.Write(data.Name);
                        sw.WriteLine();
                    }

                    // The list takes the sorted order so it matches the file.
                    list = tmpData.ToList();
                }
                return true;
            }
            catch (Exception e)
            {
                Log.ErrorLog.Write(e);
                return false;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 地区情報ファイルを読み込む。
        /// </summary>
        public static ReturnValue<Void> Read()
        {
            try
            {
                Log.MethodStart();

                // Clearing makes repeated reads start fresh, with Ids from 0.
                nextId = 0;
                list.Clear();

                string filePath = Path.Combine(ConfigData.Settings.Path.DataFolderFullPath, ConfigData.Settings.Path.AreaMasterFile);
                // A missing file is created empty, together with its folder, so the load yields an
                // empty list and None.
                if (!File.Exists(filePath))
                {
                    if (!Directory.Exists(ConfigData.Settings.Path.DataFolderFullPath))
                    {
                        Directory.CreateDirectory(ConfigData.Settings.Path.DataFolderFullPath);
                    }

                    // 指定したパスでファイル生成
                    using (File.Create(filePath))
                    {
                    }
                }

                using (var tfp = new Microsoft.VisualBasic.FileIO.TextFieldParser(filePath, Encoding.UTF8))
                {
                    tfp.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                    tfp.SetDelimiters(",");

                    int lineCount = 0;
                    while (!tfp.EndOfData)
                    {
                        string[] extractedData = tfp.ReadFields();
                        // A short row fails the whole load. Rows already added stay in the list
                        // unsorted.
                        if (extractedData.Length < 2)
                        {
                            Log.TraceLog.Write("項目数が足りない", 1);
                            return ReturnValue.CreateDefault<Void>(ErrorCode.ReadFailure);
                        }

                        int code = 0;
                        // The first field must parse as an int. The range is not checked here, so
                        // "-5" loads.
                        if (!int.TryParse(extractedData[0], out code))
                        {
                            Log.TraceLog.Write("コード変換失敗", 1);
                            return ReturnValue.CreateDefault<Void>(ErrorCode.ReadFailure);
                        }

                        // The field-count and parse checks come before this limit check. The first
                        // row past the limit must therefore still be valid, or Read returns
                        // ReadFailure instead of setting IsOverLimit.
                        if (lineCount >= Constants.RegistMaxNumber)
                        {
                            // 10,001行目以降
                            IsOverLimit = true;
                            break;
                        }

                        AreaData tmpData = new AreaData();
                        tmpData.Id = nextId++;
                        tmpData.Code = code;
                        tmpData.Name = extractedData[1];

                        list.Add(tmpData);

                        lineCount++;
                    }
                }

                // Sorted by code, matching Write.
                list = list.OrderBy(d => d.Code).ToList();
                return ReturnValue.CreateDefault<Void>(ErrorCode.None);
            }
            catch (Exception e)
            {
                Log.ErrorLog.Write(e);
                // Any exception from the file becomes ReadFailure.
                return ReturnValue.CreateDefault<Void>(ErrorCode.ReadFailure);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 地区情報ファイルにデータを追加する。
        /// </summary>
        /// <returns>ErrorCode,Count(int)</returns>
        public static ReturnValue<int> Add(AreaData addData)
        {
            try
            {
                Log.MethodStart(addData);

                // At the limit, OverLimit is returned before the list changes.
                if (list.Count() >= Constants.RegistMaxNumber)
                {
                    return ReturnValue.CreateDefault<int>(ErrorCode.OverLimit);
                }

                // Uniqueness is by code only. Names may repeat, and the code's range is not
                // checked here.
                if (list.FindIndex(c => c.Code == addData.Code) > -1)
                {
                    return ReturnValue.CreateDefault<int>(ErrorCode.Overlap);
                }

                // The Id is consumed even if the write then fails.
                addData.Id = nextId++;
                list.Add(addData);

                if (Write() == false)
                {
                    // The new record is taken out again so the list matches the unchanged file.
                    list.Remove(addData);
                    return ReturnValue.CreateDefault<int>(ErrorCode.WriteFailure);
                }

                return ReturnValue.Create<int>(ErrorCode.None, list.Count());
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 地区情報ファイルデータを修正する。
        /// </summary>
        /// <returns>ErrorCode,Count(int)</returns>
        public static ReturnValue<int> Update(int id, int code, string name)
        {
            try
            {
                Log.MethodStart(id, code, name);

                // The record is found by session Id, so its code may change.
                var updateData = list.FirstOrDefault(c => c.Id == id);
                if (updateData == null)
                {
                    return ReturnValue.CreateDefault<int>(ErrorCode.NotFoundData);
                }

                // Only a different record with the same code conflicts. Keeping its own code is
                // allowed.
                if (list.FindIndex(c => c.Code == code && c.Id != id) > -1)
                {
                    return ReturnValue.Create<int>(ErrorCode.Overlap, 0);
                }

                // The old values are saved for rollback.
                int tmpCode = updateData.Code;
                string tmpName = updateData.Name;

                updateData.Code = code;
                updateData.Name = name;

                if (Write() == false)
                {
                    // After a failed write, the record gets its old code and name back.
                    updateData.Code = tmpCode;
                    updateData.Name = tmpName;
                    return ReturnValue.Create<int>(ErrorCode.WriteFailure, 0);
                }

                return ReturnValue.Create<int>(ErrorCode.None, list.Count());
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 地区情報ファイルからデータを削除する。
        /// </summary>
        /// <returns>ErrorCode,Count(int)</returns>
        public static ReturnValue<int> Remove(AreaData removeData)
        {
            try
            {
                Log.MethodStart(removeData);

                // 指定したIDと一致するデータを取得
                int index = list.FindIndex(c => c.Id == removeData.Id);
                if (index == -1)
                {
                    return ReturnValue.CreateDefault<int>(ErrorCode.NotFoundData);
                }
                // The index is kept so a failed write can restore the record in place.
                list.RemoveAt(index);

                // ファイルに反映
                if (Write() == false)
                {
                    // The removed record is put back where it was.
                    list.Insert(index, removeData);
                    return ReturnValue.Create<int>(ErrorCode.WriteFailure, 0);
                }

                // Recomputed after a successful removal.
                IsOverLimit = (list.Count() > Constants.RegistMaxNumber);

                return ReturnValue.Create<int>(ErrorCode.None, list.Count());
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 指定した地区コードと一致するデータを返す。
        /// </summary>
        public static AreaData Search(int code)
        {
            try
            {
                Log.MethodStart(code);

                // The first record with this exact code, or null.
                var data = list.FirstOrDefault(c => c.Code == code);
                if (data == null)
                {
                    // For an unknown code, a placeholder with an empty name is returned. It is not
                    // added to the list, and its Id stays 0.
                    data = new AreaData() { Code = code, Name = string.Empty };
                }

                return data;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 地区コードの値が範囲内か確認する。
        /// </summary>
        public static bool CheckCodeRange(int code)
        {
            // Inclusive check: 0 and 9999 pass, while -1 and 10000 fail.
            return (MinCode <= code) && (code <= MaxCode);
        }

        /// <summary>
        /// 文字列変換
        /// </summary>
        public override string ToString()
        {
            try
            {
                Log.MethodStart();

                // An out-of-range code shows the Unset text in parentheses, whatever the name. For
                // example, Code 10000 gives that form.
                if (!CheckCodeRange(this.Code))
                {
                    return string.Format("({0})", Constants.Strings.Unset);
                }

                if (string.IsNullOrEmpty(this.Name))
                {
                    // An in-range code with no name, such as Search's placeholder for 42, shows
                    // the Unregistered text followed by " (0042)".
                    return string.Format("{0} ({1:D4})", Constants.Strings.Unregistered, this.Code);
                }

                // A known area shows only its name.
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
