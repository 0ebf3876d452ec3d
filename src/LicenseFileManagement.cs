using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using TaltaNia.Data;

namespace TaltaNia
{
    /// <summary>
    /// LicenseFileManagement クラス
    /// </summary>
    /// <remarks>
    /// <p>ライセンスフォルダのライセンスファイルを管理する機能を提供する。<br />
    /// </p>
    /// <p>・ライセンスファイル情報取得（複数ある場合はファイル名の日時が最新のもの）</p>
    /// <p>・作日／有効期限／認証済PC固有情報の判定</p>
    /// <p>・認証済PC固有情報、作日の書き込み</p>
    /// <p>・認証番号の照合</p>
    /// </remarks>
    public class LicenseFileManagement
    {
        #region 定数

        /// <summary>
        /// ライセンスファイル名の日時部分の書式（ファイル名書式 "LYYYYMMDDhhmmss" の "YYYYMMDDhhmmss"）
        /// </summary>
        private const string FILE_NAME_DATE_TIME_FORMAT = "yyyyMMddHHmmss";

        /// <summary>
        /// ライセンスファイルの日付書式（使用開始日、使用終了日、作日）
        /// </summary>
        private const string LICENSE_DATE_FORMAT = "yyyyMMdd";

        #endregion 定数

        #region フィールド

        /// <summary>
        /// 読み込んだライセンスファイル（最新のもの）
        /// </summary>
        private LicenseFileData licenseFileData;

        #endregion フィールド

        #region Method

        /// <summary>
        /// ライセンスファイル情報取得
        /// </summary>
        /// <remarks>
        /// <p>ライセンスフォルダ内の「LYYYYMMDDhhmmss.License」形式のファイルのうち、<br />
        /// ファイル名の日時が最新のものを読み込む。<br />
        /// 失敗時、Valueは表示するメッセージ番号。</p>
        /// </remarks>
        /// <returns>結果</returns>
        public ReturnValue<string> GetLicenseFileData()
        {
            try
            {
                //---------------------------------------------
                // 処理開始ログ
                //---------------------------------------------
                Log.MethodStart();

                ReturnValue<string> rvResult = null;
                List<string> licenseFiles = null;

                licenseFileData = null;

                // ライセンスフォルダ存在確認
                if (!IsOperationLicense())
                {
                    Log.TraceLog.Write("LCSフォルダ非存在。");

                    return ReturnValue.Create(ErrorCode.NotFoundData, "9999");
                }

                // ライセンスファイル一覧取得
                try
                {
                    licenseFiles = GetLicenseFilePaths();
                }
                catch (UnauthorizedAccessException ex)
                {
                    Log.ErrorLog.Write(ex);
                    Log.TraceLog.Write("LCSフォルダへのアクセスが許可されません。");

                    return ReturnValue.Create(ErrorCode.ReadFailure, "1057");
                }

                if (licenseFiles.Count == 0)
                {
                    Log.TraceLog.Write("LCSF非存在。");

                    // ライセンスファイル未配置
                    return ReturnValue.Create(ErrorCode.NotFoundData, "1055");
                }

                // 最新のライセンスファイルを読み込む（一覧はファイル名の日時の降順）
                LicenseFileData data = new LicenseFileData();
                data.LicenseFilePath = licenseFiles[0];

                Log.TraceLog.Write("LCSF：" + Path.GetFileName(data.LicenseFilePath));

                rvResult = data.ReadLicenseFile();

                if (rvResult.ReturnCode != ErrorCode.None)
                {
                    Log.TraceLog.Write("LCSF読込失敗。");

                    // Value（メッセージ番号）はそのまま返す
                    return rvResult;
                }

                licenseFileData = data;

                return ReturnValue.CreateDefault<string>(ErrorCode.None);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// LCS認証運用中判定
        /// </summary>
        /// <remarks>
        /// <p>ライセンスフォルダが存在する場合、運用中とする。</p>
        /// </remarks>
        /// <returns>true:運用中 false:非運用中</returns>
        public bool IsOperationLicense()
        {
            try
            {
                //---------------------------------------------
                // 処理開始ログ
                //---------------------------------------------
                Log.MethodStart();

                return Directory.Exists(ConfigData.Settings.Path.LicenseFolderPath);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 作日存在判定
        /// </summary>
        /// <remarks>
        /// <p>読み込んだライセンスファイルに作日（不要にした日）が書かれているか判定する。<br />
        /// 作日は、より新しいライセンスファイルで認証した際に書き込まれる（WriteDoneDate）。</p>
        /// </remarks>
        /// <returns>true:存在する false:存在しない</returns>
        public bool IsExistDoneDate()
        {
            try
            {
                //---------------------------------------------
                // 処理開始ログ
                //---------------------------------------------
                Log.MethodStart();

                return !string.IsNullOrEmpty(licenseFileData.DoneDate);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 有効期限判定
        /// </summary>
        /// <remarks>
        /// <p>本日が使用開始日～使用終了日（yyyyMMdd、両日を含む）の範囲内か判定する。</p>
        /// </remarks>
        /// <returns>true:有効 false:無効</returns>
        public bool IsEnableLicenseDate()
        {
            try
            {
                //---------------------------------------------
                // 処理開始ログ
                //---------------------------------------------
                Log.MethodStart();

                DateTime startDate;
                DateTime endDate;
                DateTime today = DateTime.Today;

                if (!DateTime.TryParseExact(licenseFileData.StartDate, LICENSE_DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out startDate))
                {
                    Log.TraceLog.Write("使用開始日が日付ではない。");
                    return false;
                }

                if (!DateTime.TryParseExact(licenseFileData.EndDate, LICENSE_DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out endDate))
                {
                    Log.TraceLog.Write("使用終了日が日付ではない。");
                    return false;
                }

                return (startDate <= today) && (today <= endDate);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 認証済PC固有情報存在判定
        /// </summary>
        /// <returns>true:存在する false:存在しない</returns>
        public bool IsExistAuthenticatedPcUniqueInfo()
        {
            try
            {
                //---------------------------------------------
                // 処理開始ログ
                //---------------------------------------------
                Log.MethodStart();

                return !string.IsNullOrEmpty(licenseFileData.AuthenticatedUniqPcInfo);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 認証済PC固有情報一致判定
        /// </summary>
        /// <param name="pcUniqueInfoData">本PCの固有情報</param>
        /// <returns>true:一致 false:不一致</returns>
        public bool IsMatchAuthenticatedPcUniqueInfo(PCUniqueInfoData pcUniqueInfoData)
        {
            try
            {
                //---------------------------------------------
                // 処理開始ログ
                //---------------------------------------------
                Log.MethodStart();

                return string.Equals(licenseFileData.AuthenticatedUniqPcInfo, pcUniqueInfoData.PcUniqueInfo, StringComparison.Ordinal);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 認証済PC固有情報出力
        /// </summary>
        /// <remarks>
        /// <p>本PCの固有情報を、読み込んだライセンスファイルに書き込む。<br />
        /// 失敗時、Valueは表示するメッセージ番号。</p>
        /// </remarks>
        /// <param name="pcUniqueInfoData">本PCの固有情報</param>
        /// <returns>結果</returns>
        public ReturnValue<string> WriteAuthenticatedPcUniqueInfo(PCUniqueInfoData pcUniqueInfoData)
        {
            try
            {
                //---------------------------------------------
                // 処理開始ログ
                //---------------------------------------------
                Log.MethodStart();

                ReturnValue<string> rvResult = null;

                licenseFileData.AuthenticatedUniqPcInfo = pcUniqueInfoData.PcUniqueInfo;

                rvResult = licenseFileData.WriteLicenseFile();

                if (rvResult.ReturnCode != ErrorCode.None)
                {
                    Log.TraceLog.Write("LCSF書込失敗。");

                    // Value（メッセージ番号）はそのまま返す
                    return rvResult;
                }

                return ReturnValue.CreateDefault<string>(ErrorCode.None);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 作日書込
        /// </summary>
        /// <remarks>
        /// <p>認証したライセンスファイル以外（ファイル名の日時がより古いもの）のうち、<br />
        /// 作日が未設定のライセンスファイルに、本日（yyyyMMdd）を作日として書き込む。<br />
        /// 書き込んだファイルは、以後最新になっても作日ありとして認証失敗になる。<br />
        /// 失敗したファイルがあっても残りのファイルは処理し、最後の失敗を返す。</p>
        /// </remarks>
        /// <returns>結果</returns>
        public ReturnValue<string> WriteDoneDate()
        {
            try
            {
                //---------------------------------------------
                // 処理開始ログ
                //---------------------------------------------
                Log.MethodStart();

                ReturnValue<string> rvFailure = null;
                ReturnValue<string> rvResult = null;
                List<string> licenseFiles = null;
                string doneDate = DateTime.Today.ToString(LICENSE_DATE_FORMAT, CultureInfo.InvariantCulture);

                try
                {
                    licenseFiles = GetLicenseFilePaths();
                }
                catch (UnauthorizedAccessException ex)
                {
                    Log.ErrorLog.Write(ex);
                    Log.TraceLog.Write("LCSフォルダへのアクセスが許可されません。");

                    return ReturnValue.Create(ErrorCode.ReadFailure, "1057");
                }

                foreach (string licenseFile in licenseFiles)
                {
                    // 認証したライセンスファイルは対象外
                    if (string.Equals(licenseFile, licenseFileData.LicenseFilePath, StringComparison.Ordinal))
                    {
                        continue;
                    }

                    LicenseFileData oldData = new LicenseFileData();
                    oldData.LicenseFilePath = licenseFile;

                    rvResult = oldData.ReadLicenseFile();

                    if (rvResult.ReturnCode != ErrorCode.None)
                    {
                        Log.TraceLog.Write("旧LCSF読込失敗。" + Path.GetFileName(licenseFile));
                        rvFailure = rvResult;
                        continue;
                    }

                    // 既に作日がある場合は、そのままとする
                    if (!string.IsNullOrEmpty(oldData.DoneDate))
                    {
                        continue;
                    }

                    oldData.DoneDate = doneDate;

                    rvResult = oldData.WriteLicenseFile();

                    if (rvResult.ReturnCode != ErrorCode.None)
                    {
                        Log.TraceLog.Write("旧LCSF作日書込失敗。" + Path.GetFileName(licenseFile));
                        rvFailure = rvResult;
                        continue;
                    }

                    Log.TraceLog.Write("旧LCSF作日書込成功。" + Path.GetFileName(licenseFile));
                }

                if (rvFailure != null)
                {
                    return rvFailure;
                }

                return ReturnValue.CreateDefault<string>(ErrorCode.None);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 認証番号照合
        /// </summary>
        /// <remarks>
        /// <p>入力された認証番号とライセンスファイルの認証番号を照合する。<br />
        /// 不一致の場合、Valueはメッセージ番号「1052」。</p>
        /// </remarks>
        /// <param name="inputAuthenticateNumber">入力された認証番号</param>
        /// <returns>結果</returns>
        public ReturnValue<string> MatchInputAuthenticateNumber(string inputAuthenticateNumber)
        {
            try
            {
                //---------------------------------------------
                // 処理開始ログ
                //---------------------------------------------
                Log.MethodStart();

                if (!string.Equals(inputAuthenticateNumber, licenseFileData.AuthenticateNumber, StringComparison.Ordinal))
                {
                    Log.TraceLog.Write("認証番号不一致。");
                    return ReturnValue.Create(ErrorCode.NotMatching, "1052");
                }

                return ReturnValue.CreateDefault<string>(ErrorCode.None);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// ライセンスファイル一覧取得
        /// </summary>
        /// <remarks>
        /// <p>ライセンスフォルダ内の、ファイル名が「L」＋日時（yyyyMMddHHmmss）＋拡張子「.License」<br />
        /// （拡張子は大文字小文字を区別しない）のファイルを、ファイル名の日時の新しい順に返す。<br />
        /// 日時として正しくないファイル名は対象外とする。</p>
        /// </remarks>
        /// <returns>ライセンスファイルのパス一覧（新しい順）</returns>
        private List<string> GetLicenseFilePaths()
        {
            try
            {
                //---------------------------------------------
                // 処理開始ログ
                //---------------------------------------------
                Log.MethodStart();

                List<Tuple<DateTime, string>> found = new List<Tuple<DateTime, string>>();
                string prefix = Constants.Files.LicenseFileNameFormat.Substring(0, 1);
                int nameLength = Constants.Files.LicenseFileNameFormat.Length;

                foreach (string filePath in Directory.GetFiles(ConfigData.Settings.Path.LicenseFolderPath))
                {
                    if (!string.Equals(Path.GetExtension(filePath), Constants.Files.Extensions.Lic, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    string name = Path.GetFileNameWithoutExtension(filePath);
                    DateTime fileDateTime;

                    if (name.Length != nameLength || !name.StartsWith(prefix, StringComparison.Ordinal))
                    {
                        continue;
                    }

                    if (!DateTime.TryParseExact(name.Substring(prefix.Length), FILE_NAME_DATE_TIME_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out fileDateTime))
                    {
                        continue;
                    }

                    found.Add(Tuple.Create(fileDateTime, filePath));
                }

                // 日時の降順（同じ日時はパスの降順）
                found.Sort((a, b) =>
                {
                    int cmp = b.Item1.CompareTo(a.Item1);
                    return (cmp != 0) ? cmp : string.CompareOrdinal(b.Item2, a.Item2);
                });

                List<string> result = new List<string>();
                foreach (Tuple<DateTime, string> item in found)
                {
                    result.Add(item.Item2);
                }

                return result;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        #endregion Method
    }
}
