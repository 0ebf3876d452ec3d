/*
 * Reads and writes a license file holding a start date, end date, registration date,
 * authentication number and PC-specific text as a small XML document. The plain content is ASCII
 * text followed by eight hex digits giving the sum of all preceding bytes, and every byte of that
 * is bitwise inverted on disk. ReadLicenseFile loads the bytes, inverts them, checks the sum,
 * strips it, parses the XML and validates the fields before copying them into the public fields.
 * WriteLicenseFile runs the reverse path from the public fields. The steps pass their byte arrays
 * through two private fields, so they must run in this order, and expected failures come back as
 * ReturnValue codes while anything else is rethrown.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace TaltaNia.Data
{
    public class LicenseFileData
    {
        // LCSF
        private byte[] LicenseFileContent;
        /// <summary>
        /// After InvertLicenseFileContent, this holds the bitwise complement of LicenseFileContent.
        /// On read it is the plain text with its checksum; on write it is the exact byte image
        /// saved to disk.
        /// </summary>
        private byte[] LicenseFileContentInvert;

        // ライセンスファイル変数
        public string AuthenticateNumber = string.Empty;        // 認証番号
        public string StartDate = string.Empty;     // 使用開始日
        public string EndDate = string.Empty;       // 使用終了日
        public string DoneDate = string.Empty;      // 登録日
        /// <summary>
        /// May be empty: the format check accepts an empty value for this field only.
        /// </summary>
        public string AuthenticatedUniqPcInfo = string.Empty;
        /// <summary>
        /// Must be set before either public method runs. An empty or invalid path makes FileStream
        /// throw an exception that the I/O catches do not handle, so it is rethrown to the caller.
        /// </summary>
        public string LicenseFilePath = string.Empty;
        

        // ライセンスファイルチェック用
        private const int CHECK_SUM_LENGTH = 8;                             // チェックサム値の表記の桁数
        private const int HEX_NUM = 16;                                     // 16進数のチェック
        private const int YEAR_DIGIT = 4;                                   // 年の桁数
        private const int MONTH_DIGIT = 2;                                  // 月の桁数
        private const int DAY_DIGIT = 2;                                    // 日の桁数
        /// <summary>
        /// These bounds are parsed with Convert.ToDateTime under the current culture on every
        /// check, and both ends are inclusive.
        /// </summary>
        private const string MIN_DATE_TIME = "2013/01/01";                  // 最小日付値(陽暦)
        private const string MAX_DATE_TIME = "2081/01/19";                  // 最大日付値(陽暦)
        /// <summary>
        /// Applied after the digit check, so a value of 17 digits fails here while 16 digits pass.
        /// </summary>
        private const int MAX_AUTH_NUMBER_LENGTH = 16;                       // 認証番号最大桁数
        private const string XML_NODE_LICENSE = "LICENSE";              // ノード：ライセンス
        private const string XML_NODE_START = "StartDate";              // ノード：使用開始日
        private const string XML_NODE_END = "EndDate";                  // ノード：使用終了日
        private const string XML_NODE_DONE = "DoneDate";                // ノード：登録日
        private const string XML_NODE_AUTHENTICATION_NUMBER = "AuthenticationNumber";           // ノード：認証番号
        private const string XML_NODE_PC_UNIQUE_INFO = "PCUniqueInfo";  // ノード：認証済PC固有情報

        //--------------------------------------------------------------------
        // メソッド
        //--------------------------------------------------------------------

        //--------------------------------------------------------------------
        /// <summary>
        /// ライセンス情報を取得する。
        /// </summary>
        /// <retvalue>
        /// ReturnValue
        /// </retvalue>
        //--------------------------------------------------------------------
        public ReturnValue<string> ReadLicenseFile()
        {
            try
            {
                Log.MethodStart();

                string fileContentStr = string.Empty;
                string licenseFileStr = string.Empty;
                ReturnValue<string> procRet = null;

                // インスタンス変数を初期化する。
                LicenseFileContent = null;
                LicenseFileContentInvert = null;

                // ライセンスファイルの内容を読み込む。
                procRet = ReadLicenseFileContent();
                // Whatever code ReadLicenseFileContent returns is reported as ReadFailure. Its
                // detail string stays in procRet.Value, because only ReturnCode is overwritten.
                if (procRet.ReturnCode != ErrorCode.None)
                {
                    Log.TraceLog.Write("LCSF内容取得失敗。", (int)Log.LOG_LEVEL.Info);
                    // エラー読み込み失敗
                    procRet.ReturnCode = ErrorCode.ReadFailure;
                    return procRet;
                }
                Log.TraceLog.Write("LCSF内容取得成功。", (int)Log.LOG_LEVEL.Info);

                // 取得したファイルを反転する。
                procRet = InvertLicenseFileContent();
                if (procRet.ReturnCode != ErrorCode.None)
                {
                    Log.TraceLog.Write("LCSF内容復号失敗。", (int)Log.LOG_LEVEL.Info);
                    // エラー読み込み失敗
                    procRet.ReturnCode = ErrorCode.ReadFailure;
                    return procRet;
                }
                Log.TraceLog.Write("LCSF内容復号成功。", (int)Log.LOG_LEVEL.Info);

                // ファイル内容チェックサム確認を行う。
                procRet = MatchLicenseFileChecksum(LicenseFileContentInvert);
                // The checksum is verified on the restored plain bytes, not on the disk image.
                if (procRet.ReturnCode != ErrorCode.None)
                {
                    Log.TraceLog.Write("LCSFチェックサム不一致。", (int)Log.LOG_LEVEL.Info);
                    // エラー読み込み失敗
                    procRet.ReturnCode = ErrorCode.ReadFailure;
                    return procRet;
                }
                Log.TraceLog.Write("LCSFチェックサム一致。", (int)Log.LOG_LEVEL.Info);

                // 反転したファイルを文字列に変換する。
                try
                {
                    fileContentStr = Encoding.ASCII.GetString(LicenseFileContentInvert);
                }
                catch (System.Text.DecoderFallbackException e)
                {
                    Log.ErrorLog.Write(e);
                    Log.TraceLog.Write("デコーダーフォールバックが発生しました。", (int)Log.LOG_LEVEL.Info);
                    return ReturnValue.Create(ErrorCode.ReadFailure, "9999");
                }

                // チェックサム値を削除
                licenseFileStr = fileContentStr.Remove(fileContentStr.Length - CHECK_SUM_LENGTH, CHECK_SUM_LENGTH);

                // LicenseFileをXML文字列から変換する。
                try
                {
                    XmlDocument licenseFileXMLDoc = new XmlDocument();

                    // A malformed document throws XmlException, which is caught below and reported
                    // as ReadFailure.
                    licenseFileXMLDoc.LoadXml(licenseFileStr);

                    // ライセンスファイルの内容をセットする。
                    procRet = SetLicenseFileContent(licenseFileXMLDoc);
                    if (procRet.ReturnCode != ErrorCode.None)
                    {
                        Log.TraceLog.Write("LCSFの内容設定失敗。", (int)Log.LOG_LEVEL.Info);
                        // エラー読み込み失敗
                        procRet.ReturnCode = ErrorCode.ReadFailure;
                        return procRet;
                    }
                    Log.TraceLog.Write("LCSFの内容設定成功。", (int)Log.LOG_LEVEL.Info);
                }
                catch (System.Xml.XmlException e)
                {
                    Log.ErrorLog.Write(e);
                    Log.TraceLog.Write("XMLドキュメント読込失敗。", (int)Log.LOG_LEVEL.Info);
                    return ReturnValue.Create(ErrorCode.ReadFailure, "9999");
                }

                return ReturnValue.CreateDefault<string>(ErrorCode.None);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// ライセンス情報を登録する。
        /// </summary>
        /// <retvalue>
        /// ReturnValue
        /// </retvalue>      
        //--------------------------------------------------------------------
        public ReturnValue<string> WriteLicenseFile()
        {
            try
            {
                Log.MethodStart();

                string fileContentStr = string.Empty;
                ReturnValue<string> procRet = null;

                // インスタンス変数を初期化する。
                LicenseFileContent = null;
                LicenseFileContentInvert = null;

                // ライセンスファイルを作成する。
                fileContentStr = CreateLicenseFileImage();

                // ライセンスファイルにチェックサム付加する。
                procRet = CreateLicenseFileChecksum(fileContentStr);
                // Any checksum failure is reported as WriteFailure, and the detail string stays in
                // procRet.Value.
                if (procRet.ReturnCode != ErrorCode.None)
                {
                    Log.TraceLog.Write("LCSFチェックサム付加失敗。", (int)Log.LOG_LEVEL.Info);
                    // 書き込み失敗
                    procRet.ReturnCode = ErrorCode.WriteFailure;
                    return procRet;
                }
                Log.TraceLog.Write("LCSFチェックサム付加成功。", (int)Log.LOG_LEVEL.Info);

                // チェックサムを保存した文字列をファイルに書き込める
                // 形式にする。
                // XMLをバイナリファイルに置き換えようとすると文字コード
                // が異なるため「0x3f」に置き換わってしまうのでこういう
                // 手順になっている！

                try
                {
                    // procRet.Value holds the XML text with its eight hex digits appended.
                    // Converting it to bytes here lets the inversion work on the same byte form
                    // the reader checks.
                    LicenseFileContent = Encoding.ASCII.GetBytes(procRet.Value);
                }
                catch (System.Text.EncoderFallbackException e)
                {
                    Log.ErrorLog.Write(e);
                    Log.TraceLog.Write("デコーダーフォールバックが発生しました。", (int)Log.LOG_LEVEL.Info);
                    return ReturnValue.Create(ErrorCode.WriteFailure, "9999");
                }

                // ライセンスファイルを反転する。
                procRet = InvertLicenseFileContent();
                if (procRet.ReturnCode != ErrorCode.None)
                {
                    Log.TraceLog.Write("LCSF内容暗号失敗。", (int)Log.LOG_LEVEL.Info);
                    // 書き込み失敗
                    procRet.ReturnCode = ErrorCode.WriteFailure;
                    return procRet;
                }
                Log.TraceLog.Write("LCSF内容暗号成功。", (int)Log.LOG_LEVEL.Info);

                // 反転したファイルを保存する。
                procRet = WriteLicenseFileContent(LicenseFileContentInvert);
                // A failed save is reported as AuthenticateFailure, not WriteFailure. The detail
                // code from WriteLicenseFileContent is kept in procRet.Value.
                if (procRet.ReturnCode != ErrorCode.None)
                {
                    Log.TraceLog.Write("LCSF保存失敗。", (int)Log.LOG_LEVEL.Info);
                    // 認証失敗
                    procRet.ReturnCode = ErrorCode.AuthenticateFailure;
                    return procRet;
                }
                Log.TraceLog.Write("LCSF保存成功。", (int)Log.LOG_LEVEL.Info);

                return ReturnValue.CreateDefault<string>(ErrorCode.None);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// ライセンスファイルを読込む。
        /// </summary>
        /// <param name="none">
        /// なし
        /// </param>
        /// <retvalue>
        /// ReturnValue
        /// </retvalue>       
        //--------------------------------------------------------------------
        private ReturnValue<string> ReadLicenseFileContent()
        {
            try
            {
                Log.MethodStart();

                System.IO.FileStream fs = null;

                // ファイルオープンする。
                // 読み込みモードであること。
                fs = new FileStream(LicenseFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);

                // ファイルサイズの配列を動的に取得する。
                LicenseFileContent = new byte[fs.Length];

                // ファイルを読み込む。
                fs.Read(LicenseFileContent, 0, LicenseFileContent.Length);

                // ファイルクローズする。
                fs.Close();

                return ReturnValue.CreateDefault<string>(ErrorCode.None);
            }
            catch (System.UnauthorizedAccessException e)
            {
                Log.ErrorLog.Write(e);
                Log.TraceLog.Write("Access要求がオペレーティング システムによって許可されません。", (int)Log.LOG_LEVEL.Info);
                return ReturnValue.Create(ErrorCode.ReadFailure, "1057");
            }
            catch (System.IO.IOException e)
            {
                Log.ErrorLog.Write(e);
                Log.TraceLog.Write("ストリームは閉じられています。", (int)Log.LOG_LEVEL.Info);
                return ReturnValue.Create(ErrorCode.ReadFailure, "9999");
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// 読み込んだライセンスファイルを反転する。
        /// </summary>
        /// <param name="none">
        /// なし
        /// </param>
        /// <retvalue>
        /// ReturnValue
        /// </retvalue>
        //--------------------------------------------------------------------
        private ReturnValue<string> InvertLicenseFileContent()
        {
            try
            {
                Log.MethodStart();

                int licenseCnt = 0;

                // ファイルを反転する。
                LicenseFileContentInvert = new byte[LicenseFileContent.Length];
                foreach (byte licenseOne in LicenseFileContent)
                {
                    // Each byte is replaced by its bitwise complement, for example 0x3C becomes
                    // 0xC3, and applying it again restores 0x3C.
                    LicenseFileContentInvert[licenseCnt] = (byte)~licenseOne;
                    licenseCnt = licenseCnt + 1;
                }

                return ReturnValue.CreateDefault<string>(ErrorCode.None);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// ライセンスファイルのチェックサム照合。
        /// </summary>
        /// <param name="licenseFileContent">
        /// ライセンスファイル内容
        /// </param>
        /// <retvalue>
        /// ReturnValue
        /// </retvalue>
        //--------------------------------------------------------------------
        private ReturnValue<string> MatchLicenseFileChecksum(byte[] licenseFileContent)
        {
            try
            {
                Log.MethodStart();

                string fileCheckSum = string.Empty;
                int relHigh = 0;
                ulong checkSum = 0;
                ulong calcCheckSum = 0;
                byte[] fileCheckSumByte = new byte[CHECK_SUM_LENGTH];

                // At least one content byte must precede the eight checksum characters. A file of
                // exactly eight bytes is therefore rejected.
                if (licenseFileContent.Length <= CHECK_SUM_LENGTH)
                {
                    Log.TraceLog.Write("データサイズがチェックサム文字数サイズ未満。", (int)Log.LOG_LEVEL.Info);
                    // パラメーター異常
                    return ReturnValue.Create(ErrorCode.NotMatching, "9999");
                }
                Log.TraceLog.Write("データサイズがチェックサム文字数サイズ以上。", (int)Log.LOG_LEVEL.Info);

                // チェックサム文字列以外の範囲を算出する。
                relHigh = licenseFileContent.Length - CHECK_SUM_LENGTH;

                // チェックサムを取得する。
                // 変数へのコピーはコストがかかるけど、
                // 対象データの取得はこれ以外思い当たらないため、、
                System.Array.Copy(licenseFileContent, relHigh, fileCheckSumByte, 0, CHECK_SUM_LENGTH);

                try
                {
                    fileCheckSum = Encoding.ASCII.GetString(fileCheckSumByte);
                }
                catch (System.Text.DecoderFallbackException e)
                {
                    Log.ErrorLog.Write(e);
                    Log.TraceLog.Write("デコーダーフォールバックが発生しました。", (int)Log.LOG_LEVEL.Info);
                    return ReturnValue.Create(ErrorCode.NotMatching, "1058");
                }

                // チェックサムを照合する。

                // 数値かチェック
                if (!CommonLib.IsHex(fileCheckSum))
                {
                    Log.TraceLog.Write("チェックサムが数値ではない。", (int)Log.LOG_LEVEL.Info);
                    // パラメーター異常
                    return ReturnValue.Create(ErrorCode.NotMatching, "9999");
                }
                Log.TraceLog.Write("チェックサムが数値である。", (int)Log.LOG_LEVEL.Info);

                // チェックサム値を16進数数値に変換
                checkSum = Convert.ToUInt64(fileCheckSum, HEX_NUM);

                // チェックサム値計算
                for (int i = 0; i < relHigh; i++)
                {
                    calcCheckSum += licenseFileContent[i];
                }

                // 計算したチェックサム値と保存されたチェックサム値を比較する
                if (checkSum != calcCheckSum)
                {
                    Log.TraceLog.Write("チェックサムが一致しない。", (int)Log.LOG_LEVEL.Info);
                    return ReturnValue.Create(ErrorCode.NotMatching, "1058");
                }
                Log.TraceLog.Write("チェックサムが一致。", (int)Log.LOG_LEVEL.Info);

                return ReturnValue.CreateDefault<string>(ErrorCode.None);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// ライセンスファイルの内容設定。
        /// </summary>
        /// <param name="licenseFileXML">
        /// ライセンスファイルXMLデータ
        /// </param>
        /// <retvalue>
        /// ReturnValue
        /// </retvalue>
        //--------------------------------------------------------------------
        private ReturnValue<string> SetLicenseFileContent(XmlDocument licenseFileXML)
        {
            try
            {
                Log.MethodStart();

                // A path of LICENSE from the document node matches only a root element with that
                // name. A different or repeated root fails this count.
                XmlNodeList licenseNodeList = licenseFileXML.SelectNodes(XML_NODE_LICENSE);

                if (licenseNodeList.Count != 1)
                {
                    Log.TraceLog.Write("LCSFのノード(License)に異常あり。", (int)Log.LOG_LEVEL.Info);
                    // ノード(ライセンス)異常あり
                    return ReturnValue.Create(ErrorCode.WriteFailure, "9999");
                }
                Log.TraceLog.Write("LCSFのノード(License)に異常なし。", (int)Log.LOG_LEVEL.Info);

                foreach (XmlNode licenseNode in licenseNodeList)
                {
                    // Each field is looked up by name directly under LICENSE, so element order
                    // does not matter, but each must occur exactly once.
                    XmlNodeList startDateNodeList = licenseNode.SelectNodes(XML_NODE_START);
                    XmlNodeList endDateNodeList = licenseNode.SelectNodes(XML_NODE_END);
                    XmlNodeList doneDateNodeList = licenseNode.SelectNodes(XML_NODE_DONE);
                    XmlNodeList authenNumberNodeList = licenseNode.SelectNodes(XML_NODE_AUTHENTICATION_NUMBER);
                    XmlNodeList pcUniqueInfoNodeList = licenseNode.SelectNodes(XML_NODE_PC_UNIQUE_INFO);

                    string startDateStr = string.Empty;
                    string endDateStr = string.Empty;
                    string doneDateStr = string.Empty;
                    string authenNumberStr = string.Empty;
                    string pcUniqueInfo = string.Empty;

                    // ノード数のチェック
                    if ((startDateNodeList.Count != 1) || (endDateNodeList.Count != 1) || (doneDateNodeList.Count != 1) || (authenNumberNodeList.Count != 1) || (pcUniqueInfoNodeList.Count != 1))
                    {
                        Log.TraceLog.Write("LCSFのノード数が不正。", (int)Log.LOG_LEVEL.Info);
                        // ノード数不正
                        return ReturnValue.Create(ErrorCode.WriteFailure, "9999");
                    }
                    Log.TraceLog.Write("LCSFのノード数が正当。", (int)Log.LOG_LEVEL.Info);

                    // InnerText is taken untrimmed, so surrounding whitespace inside an element
                    // makes a date fail its length check.
                    startDateStr = startDateNodeList[0].InnerText;
                    endDateStr = endDateNodeList[0].InnerText;
                    doneDateStr = doneDateNodeList[0].InnerText;
                    authenNumberStr = authenNumberNodeList[0].InnerText;
                    pcUniqueInfo = pcUniqueInfoNodeList[0].InnerText;

                    // 各タグのフォーマットが正当か確認する
                    if (CheckLicensTagFormat(startDateStr, endDateStr, authenNumberStr, pcUniqueInfo).ReturnCode != ErrorCode.None)
                    {
                        Log.TraceLog.Write("LCSFタグのフォーマット不正。", (int)Log.LOG_LEVEL.Info);
                        // フォーマット不正
                        return ReturnValue.Create(ErrorCode.WriteFailure, "9999");
                    }
                    Log.TraceLog.Write("LCSFタグのフォーマット正当。", (int)Log.LOG_LEVEL.Info);

                    // The fields are assigned only after every check has passed, so a rejected
                    // file leaves the previous values in place.
                    StartDate = startDateStr;
                    EndDate = endDateStr;
                    DoneDate = doneDateStr;
                    AuthenticateNumber = authenNumberStr;
                    AuthenticatedUniqPcInfo = pcUniqueInfo;                    
                }

                return ReturnValue.CreateDefault<string>(ErrorCode.None);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// ライセンス書式(使用開始日,使用終了日)が日付か確認する。
        /// </summary>
        /// <param name="nodeContent">
        /// ノード値
        /// </param>
        /// <retvalue>
        /// 判定結果
        /// </retvalue>
        //--------------------------------------------------------------------
        private bool CheckLicenseNodeDateFormat(string nodeContent)
        {
            try
            {
                Log.MethodStart();

                DateTime d = default(DateTime);

                // An empty string fails at once; InnerText never yields null, so null is not
                // expected here.
                if (nodeContent == string.Empty)
                {
                    Log.TraceLog.Write("LCSF(日付)が空白。", (int)Log.LOG_LEVEL.Info);
                    return false;
                }
                Log.TraceLog.Write("LCSF(日付)が空白以外。", (int)Log.LOG_LEVEL.Info);

                // 日付型フォーマット yyyymmdd
                if ((nodeContent.Length != (YEAR_DIGIT + MONTH_DIGIT + DAY_DIGIT)) || !CommonLib.IsAllHankaku(nodeContent) || !CommonLib.IsDigit(nodeContent))
                {
                    Log.TraceLog.Write("LCSF(日付)のフォーマット不正。", (int)Log.LOG_LEVEL.Info);
                    return false;
                }
                Log.TraceLog.Write("LCSF(日付)のフォーマット正当。", (int)Log.LOG_LEVEL.Info);

                // 日付データに変換できるか？
                if (DateTime.TryParseExact(nodeContent, "yyyyMMdd", null, DateTimeStyles.None, out d) == false)
                {
                    Log.TraceLog.Write("LCSF(日付)が日付ではない。", (int)Log.LOG_LEVEL.Info);
                    return false;
                }
                Log.TraceLog.Write("LCSF(日付)が日付である。", (int)Log.LOG_LEVEL.Info);

                // 期限を逸脱していないか
                if ((Convert.ToDateTime(MIN_DATE_TIME) > d) || (Convert.ToDateTime(MAX_DATE_TIME) < d))
                {
                    Log.TraceLog.Write("LCSF(日付)が期限範囲外。", (int)Log.LOG_LEVEL.Info);
                    return false;
                }
                Log.TraceLog.Write("LCSF(日付)が期限範囲内。", (int)Log.LOG_LEVEL.Info);

                return true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// ライセンス書式(認証番号)が正当か確認する。
        /// </summary>
        /// <param name="nodeContent">
        /// ノード値
        /// </param>
        /// <retvalue>
        /// 判定結果
        /// </retvalue>
        //--------------------------------------------------------------------
        private bool CheckLicenseNodeAuthenticationNumberFormat(string nodeContent)
        {
            try
            {
                Log.MethodStart();

                // Unlike the PC-specific field, an empty authentication number is rejected.
                if (nodeContent == string.Empty)
                {
                    Log.TraceLog.Write("LCSF(認証番号)が空白。", (int)Log.LOG_LEVEL.Info);
                    return false;
                }
                Log.TraceLog.Write("LCSF(認証番号)が空白以外。", (int)Log.LOG_LEVEL.Info);
                // 認証番号型フォーマット 0～9任意
                if (!CommonLib.IsAllHankaku(nodeContent) || !CommonLib.IsDigit(nodeContent))
                {
                    Log.TraceLog.Write("LCSF(認証番号)が半角数値以外。", (int)Log.LOG_LEVEL.Info);
                    return false;
                }
                Log.TraceLog.Write("LCSF(認証番号)が半角数値。", (int)Log.LOG_LEVEL.Info);

                // 最大桁数確認
                if (nodeContent.Length > MAX_AUTH_NUMBER_LENGTH)
                {
                    Log.TraceLog.Write("LCSF(認証番号)の桁が異常。", (int)Log.LOG_LEVEL.Info);
                    return false;
                }
                Log.TraceLog.Write("LCSF(認証番号)の桁が正常。", (int)Log.LOG_LEVEL.Info);

                return true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// ライセンス書式(認証済PC固有情報)が正当か確認する。
        /// </summary>
        /// <param name="nodeContent">
        /// ノード値
        /// </param>
        /// <retvalue>
        /// 判定結果
        /// </retvalue>
        //--------------------------------------------------------------------
        private bool CheckLicenseNodePCUniqueInfoFormat(string nodeContent)
        {
            try
            {
                Log.MethodStart();

                // 空白のときはOKとする。
                if (nodeContent == string.Empty)
                {
                    Log.TraceLog.Write("LCSF(認証済PC固有情報)が空白。", (int)Log.LOG_LEVEL.Info);
                    return true;
                }
                Log.TraceLog.Write("LCSF(認証済PC固有情報)が空白以外。", (int)Log.LOG_LEVEL.Info);

                // 認証済PC固有情報フォーマット 半角英数字記号
                if (!CommonLib.IsAllAlphanumericAndSymbol(nodeContent))
                {
                    Log.TraceLog.Write("LCSF(認証済PC固有情報)が半角英数字以外。", (int)Log.LOG_LEVEL.Info);
                    return false;
                }
                Log.TraceLog.Write("LCSF(認証済PC固有情報)が半角英数字。", (int)Log.LOG_LEVEL.Info);

                return true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// ライセンス書式確認を行う
        /// </summary>
        /// <param name="startNodeStr">使用開始日</param>
        /// <param name="endNodeStr">使用終了日</param>
        /// <param name="authenticationNumberNodeStr">認証番号</param>
        /// <param name="pcUniqueInfoNodeStr">認証済PC固有情報</param>
        /// <retvalue>
        /// ReturnValue
        /// </retvalue>
        //--------------------------------------------------------------------
        private ReturnValue<string> CheckLicensTagFormat(string startNodeStr, string endNodeStr, string authenticationNumberNodeStr, string pcUniqueInfoNodeStr)
        {
            try
            {
                Log.MethodStart();

                // 使用開始日確認
                if (CheckLicenseNodeDateFormat(startNodeStr) != true)
                {
                    Log.TraceLog.Write("LCSF(使用開始日)が異常。", (int)Log.LOG_LEVEL.Info);
                    // フォーマット(日付)不正
                    return ReturnValue.Create(ErrorCode.Argument, "9999");
                }
                Log.TraceLog.Write("LCSF(使用開始日)が正常。", (int)Log.LOG_LEVEL.Info);

                // 使用終了日確認
                if (CheckLicenseNodeDateFormat(endNodeStr) != true)
                {
                    Log.TraceLog.Write("LCSF(使用終了日)が異常。", (int)Log.LOG_LEVEL.Info);
                    // フォーマット(日付)不正
                    return ReturnValue.Create(ErrorCode.Argument, "9999");
                }
                Log.TraceLog.Write("LCSF(使用終了日)が正常。", (int)Log.LOG_LEVEL.Info);

                // 認証番号確認
                if (CheckLicenseNodeAuthenticationNumberFormat(authenticationNumberNodeStr) != true)
                {
                    Log.TraceLog.Write("LCSF(認証番号)が異常。", (int)Log.LOG_LEVEL.Info);
                    // フォーマット(認証番号)不正
                    return ReturnValue.Create(ErrorCode.Argument, "9999");
                }
                Log.TraceLog.Write("LCSF(認証番号)が正常。", (int)Log.LOG_LEVEL.Info);

                // 認証済PC固有情報確認
                if (CheckLicenseNodePCUniqueInfoFormat(pcUniqueInfoNodeStr) != true)
                {
                    Log.TraceLog.Write("LCSF(認証済PC固有情報)が異常。", (int)Log.LOG_LEVEL.Info);
                    // フォーマット(認証済PC固有情報)不正
                    return ReturnValue.Create(ErrorCode.Argument, "9999");
                }
                Log.TraceLog.Write("LCSF(認証済PC固有情報)が正常。", (int)Log.LOG_LEVEL.Info);


                return ReturnValue.CreateDefault<string>(ErrorCode.None);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// ライセンスファイルを作成する。
        /// </summary>
        /// <retvalue>
        /// ライセンスファイル内容
        /// </retvalue>
        //--------------------------------------------------------------------
        private string CreateLicenseFileImage()
        {
            try
            {
                Log.MethodStart();

                // この順番でタグを書き込むと内容がソートされずにそのまま書き込まれるので注意！！
                string fileContent = "";

                // The declared US-ASCII encoding matches the ASCII conversion used before
                // inversion and after reading. Environment.NewLine bytes are part of the summed
                // content on both sides.
                fileContent = fileContent + "<?xml version=\"1.0\" encoding=\"US-ASCII\" standalone=\"yes\"?>" + Environment.NewLine;

                // The root element name must match XML_NODE_LICENSE, and each child name must
                // match the node constants used by SetLicenseFileContent.
                fileContent = fileContent + "<LICENSE>" + Environment.NewLine;
                fileContent = fileContent + "    <StartDate>" + StartDate + "</StartDate>" + Environment.NewLine;
                fileContent = fileContent + "    <EndDate>" + EndDate + "</EndDate>" + Environment.NewLine;
                fileContent = fileContent + "    <DoneDate>" + DoneDate + "</DoneDate>" + Environment.NewLine;
                fileContent = fileContent + "    <AuthenticationNumber>" + AuthenticateNumber + "</AuthenticationNumber>" + Environment.NewLine;
                fileContent = fileContent + "    <PCUniqueInfo>" + AuthenticatedUniqPcInfo + "</PCUniqueInfo>" + Environment.NewLine;
                fileContent = fileContent + "</LICENSE>" + Environment.NewLine;

                return fileContent;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// ライセンスファイルにチェックサムを付加する。
        /// </summary>
        /// <param name="fileContent">
        /// ファイルコンテンツ
        /// </param>
        /// <retvalue>
        /// ReturnValue
        /// </retvalue>
        //--------------------------------------------------------------------
        private ReturnValue<string> CreateLicenseFileChecksum(string fileContent)
        {
            try
            {
                Log.MethodStart();

                ulong checkSum = 0;
                string checkSumHex;
                byte[] fileContentByte;

                try
                {
                    // Every character becomes exactly one byte. That is why the loop below can
                    // index the byte array by the string's length.
                    fileContentByte = Encoding.ASCII.GetBytes(fileContent);
                }
                catch (System.Text.EncoderFallbackException e)
                {
                    Log.ErrorLog.Write(e);
                    Log.TraceLog.Write("デコーダーフォールバックが発生しました。", (int)Log.LOG_LEVEL.Info);
                    return ReturnValue.Create(ErrorCode.CreateFailure, "9999");
                }

                // チェックサム値算出
                for (int i = 0; i < fileContent.Length; i++)
                {
                    // The sum is taken over the same bytes that MatchLicenseFileChecksum later
                    // adds up, before the checksum text is appended.
                    checkSum = checkSum + fileContentByte[i];
                }
                // チェックサム値を16進数に変換する。
                checkSumHex = string.Format("{0:X}", checkSum);

                // 桁数に満たない場合は先頭を0で埋める。
                for (; checkSumHex.Length < CHECK_SUM_LENGTH; checkSumHex = "0" + checkSumHex) ;

                // 末尾にチェックサム値を付加する
                fileContent = fileContent + checkSumHex;

                return ReturnValue.Create(ErrorCode.None, fileContent);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// ライセンスファイルを保存する。
        /// </summary>
        /// <param name="fileContent">
        /// ファイルコンテンツ
        /// </param>
        /// <retvalue>
        /// ReturnValue
        /// </retvalue>       
        //--------------------------------------------------------------------
        private ReturnValue<string> WriteLicenseFileContent(byte[] fileContent)
        {
            try
            {
                Log.MethodStart();

                System.IO.FileStream fs = null;

                // ファイルオープンする。
                // 書き込みモードであること。
                fs = new FileStream(LicenseFilePath, System.IO.FileMode.Create, System.IO.FileAccess.Write);

                // ファイルを書き込む。
                fs.Write(fileContent, 0, fileContent.Length);

                // ファイルクローズする。
                fs.Close();

                return ReturnValue.CreateDefault<string>(ErrorCode.None);

            }
            catch (System.UnauthorizedAccessException e)
            {
                Log.ErrorLog.Write(e);
                Log.TraceLog.Write("Access要求がオペレーティング システムによって許可されません。", (int)Log.LOG_LEVEL.Info);
                return ReturnValue.Create(ErrorCode.WriteFailure, "1057");
            }
            catch (System.IO.IOException e)
            {
                Log.ErrorLog.Write(e);
                Log.TraceLog.Write("I/O エラーが発生しました。", (int)Log.LOG_LEVEL.Info);
                return ReturnValue.Create(ErrorCode.WriteFailure, "1059");
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Log.MethodEnd();
            }
        }
    }
}
