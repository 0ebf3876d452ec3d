using System;
using System.Management;
using System.Text;

namespace TaltaNia
{
    /// <summary>
    /// PCUniqueInfoData クラス
    /// </summary>
    /// <remarks>
    /// <p>本PCの固有情報（WMIより取得）を保持する。<br />
    /// </p>
    /// </remarks>
    public class PCUniqueInfoData
    {
        #region 定数

        /// <summary>
        /// WMIクラス：コンピュータ製品情報
        /// </summary>
        private const string WMI_CLASS_PRODUCT = "Win32_ComputerSystemProduct";

        /// <summary>
        /// WMIプロパティ：UUID
        /// </summary>
        private const string WMI_PROPERTY_UUID = "UUID";

        /// <summary>
        /// WMIクラス：マザーボード情報
        /// </summary>
        private const string WMI_CLASS_BASEBOARD = "Win32_BaseBoard";

        /// <summary>
        /// WMIプロパティ：シリアル番号
        /// </summary>
        private const string WMI_PROPERTY_SERIAL = "SerialNumber";

        /// <summary>
        /// 固有情報の区切り文字
        /// </summary>
        private const string SEPARATOR = "_";

        #endregion 定数

        #region Property

        /// <summary>
        /// PC固有情報
        /// </summary>
        /// <remarks>
        /// 半角英数字記号のみ（空白、&amp; &lt; &gt; を含まない）。未取得の場合は空文字。
        /// </remarks>
        public string PcUniqueInfo { get; private set; } = string.Empty;

        #endregion Property

        #region Method

        /// <summary>
        /// PC固有情報取得
        /// </summary>
        /// <remarks>
        /// <p>WMIよりコンピュータ製品のUUIDとマザーボードのシリアル番号を取得し、<br />
        /// 「UUID_シリアル番号」の形でPC固有情報に設定する。<br />
        /// 取得できない場合（WMI非対応の環境を含む）はメッセージ「9999」で失敗を返す。</p>
        /// </remarks>
        /// <returns>結果（失敗時、Valueはメッセージ番号）</returns>
        public ReturnValue<string> GetPcUniueInfoData()
        {
            try
            {
                //---------------------------------------------
                // 処理開始ログ
                //---------------------------------------------
                Log.MethodStart();

                string uuid = string.Empty;
                string serial = string.Empty;

                // 前回の取得結果は使用しない
                PcUniqueInfo = string.Empty;

                try
                {
                    uuid = GetWmiPropertyValue(WMI_CLASS_PRODUCT, WMI_PROPERTY_UUID);
                    serial = GetWmiPropertyValue(WMI_CLASS_BASEBOARD, WMI_PROPERTY_SERIAL);
                }
                catch (Exception ex)
                {
                    // WMIが使用できない環境（NotImplementedException 等）も取得失敗とする
                    Log.ErrorLog.Write(ex);
                    Log.TraceLog.Write("WMIからのPC固有情報取得失敗。");

                    return ReturnValue.Create(ErrorCode.ReadFailure, "9999");
                }

                if (uuid.Length == 0 && serial.Length == 0)
                {
                    Log.TraceLog.Write("PC固有情報が空。");

                    return ReturnValue.Create(ErrorCode.NotFoundData, "9999");
                }

                if (uuid.Length == 0 || serial.Length == 0)
                {
                    // 片方のみ取得できた場合は、その値のみとする
                    PcUniqueInfo = uuid + serial;
                }
                else
                {
                    PcUniqueInfo = uuid + SEPARATOR + serial;
                }

                Log.TraceLog.Write("PC固有情報取得成功。");

                return ReturnValue.CreateDefault<string>(ErrorCode.None);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// WMIプロパティ値取得
        /// </summary>
        /// <remarks>
        /// <p>指定したWMIクラスの最初の空でない値を、半角英数字記号（空白、&amp; &lt; &gt; を除く）<br />
        /// のみに絞って返す。該当がない場合は空文字を返す。<br />
        /// System.Management の型はこのメソッドだけで扱う（ライブラリがない環境でも、<br />
        /// 例外が呼び出し元の try の中で発生するように）。</p>
        /// </remarks>
        /// <param name="className">WMIクラス名</param>
        /// <param name="propertyName">プロパティ名</param>
        /// <returns>プロパティ値</returns>
        private string GetWmiPropertyValue(string className, string propertyName)
        {
            try
            {
                //---------------------------------------------
                // 処理開始ログ
                //---------------------------------------------
                Log.MethodStart(className, propertyName);

                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT " + propertyName + " FROM " + className))
                using (ManagementObjectCollection collection = searcher.Get())
                {
                    foreach (ManagementBaseObject mo in collection)
                    {
                        using (mo)
                        {
                            object value = mo[propertyName];
                            if (value == null)
                            {
                                continue;
                            }

                            string text = ToPrintableText(value.ToString());
                            if (text.Length != 0)
                            {
                                return text;
                            }
                        }
                    }
                }

                return string.Empty;
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        /// <summary>
        /// 半角英数字記号抽出
        /// </summary>
        /// <remarks>
        /// <p>空白・制御文字・非ASCII文字と、XMLで使用できない &amp; &lt; &gt; を取り除く。<br />
        /// （ライセンスファイルはXMLをエスケープせずに書き込むため）</p>
        /// </remarks>
        /// <param name="text">対象文字列</param>
        /// <returns>抽出後の文字列</returns>
        private static string ToPrintableText(string text)
        {
            try
            {
                //---------------------------------------------
                // 処理開始ログ
                //---------------------------------------------
                Log.MethodStart();

                StringBuilder builder = new StringBuilder();

                foreach (char c in text)
                {
                    // '!'(0x21)～'~'(0x7E) のみ
                    if (c < '!' || '~' < c)
                    {
                        continue;
                    }

                    if (c == '&' || c == '<' || c == '>')
                    {
                        continue;
                    }

                    builder.Append(c);
                }

                return builder.ToString();
            }
            finally
            {
                Log.MethodEnd();
            }
        }

        #endregion Method
    }
}
