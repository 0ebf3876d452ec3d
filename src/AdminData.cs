/*
 * Keeps the administrator list in memory and mirrors it to a comma-separated master file in the
 * data folder, one "name,password" row per administrator. Read rebuilds the list from that file,
 * numbering each row with a session Id. Add, Update and Remove change the list first, then call
 * Write to rewrite the whole file, and undo the in-memory change if the write fails. Write and
 * Read both leave the list sorted by name. Authenticate compares a name and password pair with the
 * list and, on a match, records that entry as the logged-in administrator, which IsLoginAdmin
 * later checks by Id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Common = TaltaNia.CommonLib;

namespace TaltaNia
{
    /// <summary>
    /// 管理者情報
    /// </summary>
    public class AdminData
    {
        #region プロパティ

        /// <summary>
        /// 通常のマスターファイルの行数 (上限超過)
        /// </summary>
        public static bool IsOverLimit { get; private set; }

        /// <summary>
        /// ログイン管理者情報
        /// </summary>
        public static AdminData LoginAdminData { get; private set; }

        /// <summary>
        /// ID
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// 管理者名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// パスワード
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// リストの読み取り専用プロパティ
        /// </summary>
        public static IEnumerable<AdminData> List { get { return list; } }

        #endregion

        #region メンバ変数

        /// <summary>
        /// リスト
        /// </summary>
        private static List<AdminData> list = new List<AdminData>();
        /// <summary>
        /// Next Id to hand out. Read resets it to 0, and Read and Add increment it. Ids are never
        /// written to the file, so the same administrator can get a different Id after another
        /// Read.
        /// </summary>
        private static int nextId = 0;

        #endregion

        #region 関数

        /// <summary>
        /// 指定したフォルダに管理者マスターファイルを作成する。
        /// </summary>
        private static bool Write()
        {
            // Any exception is logged and turned into false. Add, Update and Remove use false to
            // roll back their in-memory change.
            try
            {
                Log.MethodStart();

                // append is false, so the file is rewritten from the whole list on each call, not
                // patched.
                using (StreamWriter sw = new StreamWriter(Path.Combine(ConfigData.Settings.Path.DataFolderFullPath, ConfigData.Settings.Path.AdminMasterFile), false, Encoding.UTF8))
                {
                    // OrderBy is lazy. It is evaluated once by the foreach and again by ToList
                    // below, both over the same list.
                    var tmpData = list.OrderBy(d => d.Name);

                    // マスターファイルの情報を書く
                    foreach (var data in tmpData)
                    {
                        // The Id is not stored. Only the name and the password reach the file.
                        sw.Write(data.Name);
                        sw.Write(",");
                        sw.Write(data.Password);
                        sw.WriteLine();
                    }

                    // The list is replaced by the sorted copy so its order matches the file. For
                    // example, adding "b" and then "a" leaves the list as a, b.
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
        /// 管理者情報ファイルを読み込む。
        /// </summary>
        public static ReturnValue<Void> Read()
        {
            try
            {
                Log.MethodStart();

                // Clearing first means a repeated Read does not duplicate entries, and Ids restart
                // at 0.
                nextId = 0;
                list.Clear();

                string filePath = Path.Combine(ConfigData.Settings.Path.DataFolderFullPath, ConfigData.Settings.Path.AdminMasterFile);
                // When the file is missing, the folder and an empty file are created so the parser
                // below can open it. It then reads no rows, and Read returns None with an empty
                // list.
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

                // TextFieldParser splits each line on commas. Fields beyond the second are
                // ignored.
                using (var tfp = new Microsoft.VisualBasic.FileIO.TextFieldParser(filePath, Encoding.UTF8))
                {
                    tfp.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                    tfp.SetDelimiters(",");

                    int lineCount = 0;
                    while (!tfp.EndOfData)
                    {
                        string[] extractedData = tfp.ReadFields();
                        // A row with fewer than two fields stops the load with ReadFailure. Rows
                        // added before it stay in the list, unsorted.
                        if (extractedData.Length < 2)
                        {
                            Log.TraceLog.Write("項目数が足りない", 1);
                            return ReturnValue.CreateDefault<Void>(ErrorCode.ReadFailure);
                        }

                        // Rows are counted only after they pass the field check. Once
                        // RegistMaxNumber rows are loaded, the next row sets IsOverLimit and the
                        // rest of the file is skipped.
                        if (lineCount >= Constants.RegistMaxNumber)
                        {
                            // 10,001行目以降
                            IsOverLimit = true;
                            break;
                        }

                        AdminData tmpData = new AdminData();
                        // Ids follow file order and are assigned before the list is sorted by
                        // name.
                        tmpData.Id = nextId++;
                        tmpData.Name = extractedData[0];
                        tmpData.Password = extractedData[1];

                        list.Add(tmpData);

                        lineCount++;
                    }
                }

                // Sorted by name, the same order Write uses.
                list = list.OrderBy(d => d.Name).ToList();
                return ReturnValue.CreateDefault<Void>(ErrorCode.None);
            }
            catch (Exception e)
            {
                Log.ErrorLog.Write(e);
                // I/O or parse exceptions from the file become ReadFailure rather than
                // propagating.
                return ReturnValue.CreateDefault<Void>(ErrorCode.ReadFailure);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 管理者情報ファイルにデータを追加する。
        /// </summary>
        /// <returns>ErrorCode,Count(int)</returns>
        public static ReturnValue<int> Add(AdminData addData)
        {
            try
            {
                Log.MethodStart(addData);

                // The limit is checked before anything changes, so a full list is left untouched.
                if (list.Count() >= Constants.RegistMaxNumber)
                {
                    return ReturnValue.CreateDefault<int>(ErrorCode.OverLimit);
                }

                // Names must be unique by exact, case-sensitive comparison, so "Admin" and "admin"
                // can both exist.
                if (list.FindIndex(c => c.Name == addData.Name) > -1)
                {
                    return ReturnValue.CreateDefault<int>(ErrorCode.Overlap);
                }

                // An Id consumed here is not given back if the write fails.
                addData.Id = nextId++;
                list.Add(addData);

                if (Write() == false)
                {
                    // Write did not complete, so the list loses the entry it just gained and
                    // matches the file again.
                    list.Remove(addData);
                    return ReturnValue.CreateDefault<int>(ErrorCode.WriteFailure);
                }

                // On success the value is the new number of administrators.
                return ReturnValue.Create<int>(ErrorCode.None, list.Count());
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 管理者情報ファイルデータを修正する。
        /// </summary>
        /// <returns>ErrorCode,Count(int)</returns>
        public static ReturnValue<int> Update(int id, string name, string password)
        {
            try
            {
                Log.MethodStart(id, name);

                // The record is found by its session Id, so the name itself can be changed.
                var updateData = list.FirstOrDefault(c => c.Id == id);
                if (updateData == null)
                {
                    return ReturnValue.CreateDefault<int>(ErrorCode.NotFoundData);
                }

                // Only another record holding the same name is a conflict. Keeping the current
                // name passes.
                if (list.FindIndex(c => c.Name == name && c.Id != id) > -1)
                {
                    return ReturnValue.Create<int>(ErrorCode.Overlap, 0);
                }

                // The old values are kept so a failed write can restore them.
                var tmpName = updateData.Name;
                var tmpPassword = updateData.Password;

                updateData.Name = name;
                updateData.Password = password;

                if (Write() == false)
                {
                    // The old name and password go back so memory matches the unchanged file.
                    updateData.Name = tmpName;
                    updateData.Password = tmpPassword;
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
        /// 管理者情報ファイルからデータを削除する。
        /// </summary>
        /// <returns>ErrorCode,Count(int)</returns>
        public static ReturnValue<int> Remove(AdminData removeData)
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
                // The position is remembered so a failed write can put the record back at the same
                // index.
                list.RemoveAt(index);

                // ファイルに反映
                if (Write() == false)
                {
                    // The removed record returns at its old index, restoring the list as it was.
                    list.Insert(index, removeData);
                    return ReturnValue.CreateDefault<int>(ErrorCode.WriteFailure);
                }

                // Recomputed from the remaining count after a successful removal.
                IsOverLimit = (list.Count() > Constants.RegistMaxNumber);

                return ReturnValue.Create<int>(ErrorCode.None, list.Count());
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 指定した管理者名に一致するデータを返す。
        /// </summary>
        public static AdminData Search(string name)
        {
            try
            {
                Log.MethodStart(name);

                // Exact, case-sensitive name match. Returns null when no administrator has that
                // name.
                return list.FirstOrDefault(c => c.Name == name);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 指定された管理者情報内のデータと一致するか確認する。
        /// </summary>
        public static bool Authenticate(AdminData data)
        {
            try
            {
                Log.MethodStart(data);

                // Name and password must both match exactly. The password is compared as given,
                // and this method does not hash it.
                AdminData foundData = list.FirstOrDefault(d => (d.Name == data.Name) && (d.Password == data.Password));

                // A failed attempt leaves any earlier LoginAdminData in place.
                if (foundData != null)
                {
                    LoginAdminData = foundData;   // ログイン成功
                }

                return (foundData != null);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// パスワードをハッシュ化する。
        /// </summary>
        public static string ToHash(string password)
        {
            try
            {
                Log.MethodStart();

                // The MD5 digest of the UTF-8 bytes is 16 bytes long, which becomes a 32-character
                // hex string below.
                MD5 hash = MD5.Create();
                byte[] btHashData = hash.ComputeHash(Encoding.UTF8.GetBytes(password));
                hash.Clear();

                StringBuilder sb = new StringBuilder();
                // "x2" gives two lowercase hex digits per byte, with a leading zero, so byte 10
                // becomes "0a".
                foreach (byte b in btHashData)
                    sb.Append(b.ToString("x2"));

                return sb.ToString();
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 指定したIDがログイン中の管理者のIDか確認する。
        /// </summary>
        public static bool IsLoginAdmin(int id)
        {
            try
            {
                Log.MethodStart(id);

                // Before any successful Authenticate there is no logged-in administrator, so no Id
                // matches.
                if (LoginAdminData == null)
                {
                    return false;
                }

                // The check compares session Ids only, which Read reassigns.
                return (LoginAdminData.Id == id);
            }
            finally
            {
                Log.MethodEnd();
            }
        }
        #endregion
    }
}
