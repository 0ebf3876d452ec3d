/*
 * Holds the two noise-removal settings as raw strings and loads them from an XML file beside the
 * executable into the shared static settingData instance. Read either replaces settingData with a
 * freshly deserialized object or, when the file is missing or loading fails, blanks both strings
 * on the current instance. The integer properties parse the strings on every access and fall back
 * to 0 (disabled) and 255, logging to Log.ErrorLog whenever a value is rejected.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

namespace TaltaNia
{
    /// <summary>
    /// ノイズ除去設定ファイル情報
    /// </summary>
    public class NoiseDisposeSettingData
    {
        /// <summary>
        /// ノイズ除去有効/無効の手動判定数値(無効)
        /// </summary>
        public const int NOISE_DISPOSE_STATUS_NUM_FALSE = 0;

        /// <summary>
        /// ノイズ除去有効/無効の手動判定数値(有効)
        /// </summary>
        public const int NOISE_DISPOSE_STATUS_NUM_TRUE = 1;

        /// <summary>
        /// ノイズ除去有効/無効の初期値
        /// </summary>
        public const string NOISE_DISPOSE_STATUS_DEFAULT = "0";

        /// <summary>
        /// ノイズと判定する加速・減速の差分値の初期値
        /// </summary>
        public const string SPEED_UP_DOWN_DIFFERENCE_VALUE_DEFAULT = "255";

        /// <summary>
        /// ノイズと判定する加速・減速の差分値の最小値
        /// </summary>
        public const int SPEED_UP_DOWN_DIFFERENCE_VALUE_MIN = 1;

        /// <summary>
        /// ノイズと判定する加速・減速の差分値の最大値
        /// </summary>
        public const int SPEED_UP_DOWN_DIFFERENCE_VALUE_MAX = 255;

        /// <summary>
        /// ノイズ除去有効/無効 空白文字
        /// </summary>
        public const string NOISE_DISPOSE_EMPTY = "";

        /// <summary>
        /// ノイズ除去有効/無効
        /// </summary>
        private string noiseDisposeStatus = NOISE_DISPOSE_EMPTY;


        /// <summary>
        /// ノイズと判定する加速・減速の差分値
        /// </summary>
        private string speedUpDownDifferenceValue = NOISE_DISPOSE_EMPTY;


        /// <summary>
        /// ノイズ除去設定ファイル名
        /// </summary>
        private const string NoiseDisposeSettingFileName = "NoiseDisposeSetting.xml";

        /// <summary>
        /// プロパティ - ノイズ除去有効/無効
        /// </summary>
        public string NoiseDisposeStatus {
            get { return noiseDisposeStatus; }
            // The setter stores the text unchecked; validation happens only when
            // NoiseDisposeStatusNum is read.
            set { noiseDisposeStatus = value; }
        }

        /// <summary>
        /// プロパティ - ノイズと判定する加速・減速の差分値
        /// </summary>
        public string SpeedUpDownDifferenceValue {
            get { return speedUpDownDifferenceValue; }
            set { speedUpDownDifferenceValue = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NoiseDisposeSettingData ()
        {
            // XmlSerializer calls this public parameterless constructor and then sets only the
            // properties whose elements appear in the XML, so an element left out of the file
            // keeps this blank value.
            noiseDisposeStatus = NOISE_DISPOSE_EMPTY;
            speedUpDownDifferenceValue = NOISE_DISPOSE_EMPTY;
        }


        /// <summary>
        /// プロパティ - ノイズ除去有効/無効の数値型での取得
        /// </summary>
        public int NoiseDisposeStatusNum
        {
            get {
                // Parses the stored text on every read and caches nothing, so a new
                // NoiseDisposeStatus takes effect on the next access.
                try
                {
                    //数値型に変換
                    int status = int.Parse(noiseDisposeStatus);
                    // Only 0 and 1 pass; for example "1" returns 1, while "2" or "-1" is logged
                    // and reported as disabled.
                    if ((NOISE_DISPOSE_STATUS_NUM_FALSE == status) || (NOISE_DISPOSE_STATUS_NUM_TRUE == status))
                    {
                        //指定の数値である場合、そのまま数値を返却
                        return status;
                    }
                    else
                    {
                        //指定外の数値だった場合
                        Log.ErrorLog.Write("ノイズ除去の有効/無効が有効範囲外", 1);
                        //指定したデフォルト値をセットして返却
                        return NOISE_DISPOSE_STATUS_NUM_FALSE;   //ノイズ除去の有効/無効のデフォルト
                    }
                }
                catch (System.Exception ex)
                {
                    // Text that int.Parse rejects, such as "on" or a number beyond the int range,
                    // throws and ends here, giving the disabled value.
                    Log.ErrorLog.Write(ex);
                    //指定したデフォルト値をセットして返却
                    return NOISE_DISPOSE_STATUS_NUM_FALSE;   //ノイズ除去の有効/無効のデフォルト
                }
            }
        }

        /// <summary>
        /// プロパティ - ノイズと判定する加速・減速の差分値の数値型での取得
        /// </summary>
        public int SpeedUpDownDifferenceValueNum {
            get {
                try
                {
                    //数値型に変換
                    int differenceValue = int.Parse(speedUpDownDifferenceValue);
                    // Inclusive range check: "1" and "255" pass unchanged, while "0" or "300" is
                    // logged and replaced by 255.
                    if(SPEED_UP_DOWN_DIFFERENCE_VALUE_MIN <= differenceValue && differenceValue <= SPEED_UP_DOWN_DIFFERENCE_VALUE_MAX)
                    {
                        //指定の数値の範囲内である場合、そのまま数値を返却
                        return differenceValue;
                    }
                    else
                    {
                        //指定外の数値だった場合
                        Log.ErrorLog.Write("ノイズと判定する加速・減速の差分値が有効範囲外", 1);
                        //指定したデフォルト値をセットして返却
                        return SPEED_UP_DOWN_DIFFERENCE_VALUE_MAX;   //デフォルト値の最大値255kmを返却
                    }
                }
                catch (System.Exception ex)
                {
                    // Unparseable text also yields 255, the same value as the out-of-range branch,
                    // so the result alone can't tell the two failures apart.
                    Log.ErrorLog.Write(ex);
                    //指定したデフォルト値をセットして返却
                    return SPEED_UP_DOWN_DIFFERENCE_VALUE_MAX;       //デフォルト値255km
                }
            }
        }

        /// <summary>
        /// ノイズ除去設定ファイル情報
        /// </summary>
        public static NoiseDisposeSettingData settingData = new NoiseDisposeSettingData();


        /// <summary>
        /// ノイズ除去設定ファイル情報読み込み
        /// </summary>
        public static void Read()
        {
            try
            {
                Log.MethodStart();

                //設定ファイルのパスを作成
                //TaltaNia.exe.configはアセンブリ毎のコンフィグファイルなので、アップデートやバージョンアップの際に上書きされてしまう。
                string settingFile = System.IO.Path.Combine(Application.StartupPath, NoiseDisposeSettingFileName);
                //設定ファイルがない場合はデフォルトのまま
                if (!System.IO.File.Exists(settingFile))
                {
                    // A missing file is logged but not treated as an exception: both values are
                    // blanked on the existing instance, which clears anything an earlier Read
                    // loaded, and the finally block still logs the method end.
                    settingData.noiseDisposeStatus = NOISE_DISPOSE_EMPTY;
                    settingData.speedUpDownDifferenceValue = NOISE_DISPOSE_EMPTY;
                    Log.ErrorLog.Write("ノイズ除去設定ファイルが存在しないのでノイズ除去機能はデフォルト値を使用する。", 1);
                    return;
                }

                //シリアライズ、スキーマ署名などを補助する
                XmlSerializer serializer = new XmlSerializer(typeof(NoiseDisposeSettingData));

                //XMLファイルからデータを取得
                using (System.IO.FileStream stream = new System.IO.FileStream(settingFile, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    // Replaces the shared instance rather than copying into it, so code still
                    // holding the previous settingData reference keeps the old values; only the
                    // public read/write string properties are filled from the file.
                    settingData = (NoiseDisposeSettingData)serializer.Deserialize(stream);
                }
            }
            catch (System.Exception ex)
            {
                // If opening or deserializing fails, the assignment above never ran, so these
                // lines blank the instance that was current before this call.
                settingData.noiseDisposeStatus = NOISE_DISPOSE_EMPTY;
                settingData.speedUpDownDifferenceValue = NOISE_DISPOSE_EMPTY;
                Log.ErrorLog.Write(ex);
            }
            finally
            {
                Log.MethodEnd();
            }
        }

    }
}
