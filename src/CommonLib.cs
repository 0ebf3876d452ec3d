/*
 * Static helpers used across the program, with no state kept between calls. They convert device
 * time counts to and from DateTime relative to Constants.Times.DeviceDefaultTimeStamp, handle BCD
 * and 32-bit rotation, and format minute totals, TimeSpans, compact date strings and CSV fields. A
 * group of string checks supports input validation. GetSourceLocation walks the call stack and
 * maps the first frame whose class name parses as a Constants.ClassID to that id and its line
 * number, with getClassIdName attributing nested types to their outer class. CheckDateRange shows
 * a Message for an out-of-range date, and ExistsDriveDataFiles checks the two files behind a
 * DriveData.
 */
namespace TaltaNia
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    /// <summary>
    /// 機能で使用する処理の宣言、定義を行う
    /// </summary>
    public static class CommonLib
    {
        #region PUBLIC_METHOD

        /// <summary>
        /// C時間に変換する
        /// </summary>
        /// <param name="cTime">C時間(1970/1/1からの累積秒数)</param>
        /// <returns>yyyy/MM/dd HH:mm:ss形式の時刻</returns>
        public static DateTime ToDateTime(uint cTime)
        {
            // The count is seconds after Constants.Times.DeviceDefaultTimeStamp; AddSeconds throws
            // if the result falls outside DateTime's range.
            return Constants.Times.DeviceDefaultTimeStamp.AddSeconds(cTime);
        }

        /// <summary>
        /// Sec0.5カウント値を変換する
        /// </summary>
        /// <param name="count">C時間に変換する(1970/1/1からの累積0.5秒数)</param>
        /// <returns>yyyy/MM/dd HH:mm:ss形式の時刻</returns>
        public static DateTime ToDateTimeFromSec05Count(this uint count)
        {
            // Each count is half a second, and dividing by 2.0 keeps the half. Example: 3 gives
            // 1.5 seconds.
            double sec = count / 2.0;
            return Constants.Times.DeviceDefaultTimeStamp.AddSeconds(sec);
        }

        /// <summary>
        /// C時間に変換する
        /// </summary>
        /// <param name="time">yyyy/MM/dd HH:mm:ss形式の時刻</param>
        /// <returns>C時間(1970/1/1からの累積秒数)</returns>
        public static uint ToCTime(this DateTime time)
        {
            // The cast drops fractional seconds. Example: 90.7 seconds after the base time gives
            // 90, which ToDateTime maps back to the whole second.
            return (uint)(time - Constants.Times.DeviceDefaultTimeStamp).TotalSeconds;
        }

        /// <summary>
        /// リストの2つの要素を入れ替える
        /// </summary>
        /// <param name="list">リスト</param>
        /// <param name="index1">入れ替える要素1</param>
        /// <param name="index2">入れ替える要素2</param>
        public static void Swap<T>(this System.Collections.Generic.List<T> list, int index1, int index2)
        {
            T work = list[index1];
            list[index1] = list[index2];
            list[index2] = work;
        }

        /// <summary>
        /// フルパスを作成する
        /// </summary>
        /// <param name="path">検索パス</param>
        /// <returns>フルパス</returns>
        /// <remarks>
        /// パスが絶対パスなら指定パスそのまま返却。
        /// パスが相対パスなら実行ディレクトリを結合して返却。
        /// </remarks>
        public static string ToFullPath(string path)
        {
            if (Path.IsPathRooted(path))
            {
                return path;
            }
            else
            {
                // A relative path is resolved against the executable's startup folder rather than
                // the current directory, and GetFullPath also folds "." and ".." segments.
                return Path.GetFullPath(Path.Combine(Application.StartupPath, path));
            }
        }

        /// <summary>
        /// 入力値が日付範囲外だったら警告メッセージを表示する
        /// </summary>
        /// <param name="time">チェック対象日付</param>
        /// <param name="msgCode1">メッセージコード(最小日時用)</param>
        /// <param name="msgCode2">メッセージコード(最大日時用)</param>
        /// <param name="dispID">画面ID</param>
        /// <param name="minDate">最小日時</param>
        /// <returns>true:正常, false:異常</returns>
        public static bool CheckDateRange(DateTime time, string msgCode1, string msgCode2, Constants.DisplayID dispID, DateTime minDate)
        {
            var value = true;
            // minDate is inclusive: a time equal to it passes.
            if (time < minDate)
            {
                Message.Show(msgCode1, dispID);
                value = false;
            }
            else if (Constants.Times.DeviceMaxTimeStamp < time)
            {
                // The upper bound is always Constants.Times.DeviceMaxTimeStamp, also inclusive.
                // Because the lower bound is tested first, at most one message is shown.
                Message.Show(msgCode2, dispID);
                value = false;
            }
            return value;
        }

        /// <summary>
        /// 数値(分)を数値(時間):数値(分)の形式
        /// 数値(時間)は6ケタの形式に変換し返却します
        /// </summary>
        /// <param name="minutes">変換したい数値(分)</param>
        /// <returns>数値(時間):数値(分)</returns>
        public static string ConvertTimeFormat(int minutes)
        {
            // Example: 125 minutes gives hour 2 and minute 5, formatted as "2:05".
            int hour = minutes / 60;
            int minute = minutes % 60;

            // The hour pattern adds the current culture's group separators and no leading zeros.
            // Example: 1234567 minutes gives 20576 hours and 7 minutes, "20,576:07" where the
            // separator is a comma.
            return hour.ToString("#,###,##0") + ":" + minute.ToString("00");
        }

        /// <summary>
        /// 時間差分の値を文字列に変換する
        /// 形式：hhh:mm:ss.S
        /// </summary>
        /// <param name="span">時間</param>
        /// <returns>変換文字列</returns>
        public static string TimespanToString(TimeSpan span)
        {
            // 先に1/10秒に丸める（950ms以上は秒に繰り上がる。例：1.95秒は "00:00:02.0"）
            span = TimeSpan.FromMilliseconds(Math.Round(span.TotalMilliseconds / 100, MidpointRounding.AwayFromZero) * 100);
            // Days are folded into the hours, and the pattern pads to at least two digits.
            // Example: 1 day 2 h 3 min 4.25 s rounds to 4.3 s and gives "26:03:04.3".
            string hour = ((span.Days * 24) + span.Hours).ToString("#,###,#00");
            string minute = span.Minutes.ToString("00");
            string second = span.Seconds.ToString("00");
            // Milliseconds are already whole tenths here. Example: 450 ms was rounded to 500 above,
            // which gives "5".
            string millisecond = (Math.Round((double)span.Milliseconds / 100, MidpointRounding.AwayFromZero)).ToString("0");

            return string.Format("{0}:{1}:{2}.{3}", hour, minute, second, millisecond);
        }

        /// <summary>
        /// CSVの項目として書き出す文字列にする（カンマ・引用符・改行を含むときは引用符で囲み、中の引用符を重ねる）
        /// </summary>
        /// <param name="value">項目の値</param>
        /// <returns>書き出す文字列</returns>
        public static string ToCsvField(string value)
        {
            // Null, and any string without a comma, quote, CR or LF, pass through unchanged.
            if (value == null || value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
            {
                return value;
            }

            // Example: a"b becomes "a""b" with quotes added at both ends.
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// 日付差を算出する
        /// </summary>
        /// <remarks>
        /// <para>ここで算出する日付差は、date1とdate2の期間差では無く 時刻は無視した日付のみの差分 を表す。</para>
        /// <para>date1：2016/04/13 23:00:00</para>
        /// <para>date2：2016/04/14 00:00:00</para>
        /// <para>の場合、1時間の差はあるが日付差は1となる。</para>
        /// </remarks>
        /// <param name="date1">日付1</param>
        /// <param name="date2">日付2</param>
        /// <returns>日付差</returns>
        public static int DateDiff(DateTime date1, DateTime date2)
        {
            // Only calendar dates count, and the result is negative when date2 falls on an earlier
            // day.
            return (date2.Date - date1.Date).Days;
        }

        /// <summary>
        /// 呼び出しスタックから、呼び出し元のクラス名とソース行を取る
        /// </summary>
        /// <param name="skipFrames">スキップするフレーム数</param>
        /// <returns>呼び出し元情報</returns>
        public static SourceLocation GetSourceLocation(int skipFrames)
        {
            // skipFrames counts frames above this method; the loop moves one frame further up on
            // each pass, asking for file information (the true argument) so line numbers can be
            // read.
            var fn = new StackFrame(skipFrames++, true);
            Constants.ClassID id = Constants.ClassID.Other;
            for (; ; fn = new StackFrame(skipFrames++, true))
            {
                var method = fn.GetMethod();
                // The walk ends at the top of the stack, where the frame has no method.
                if (method == null || fn.GetFileLineNumber() < 0)
                {
                    break;
                }
                var decltype = method.DeclaringType;
                if (decltype == null)
                {
                    // Frames with no declaring type are stepped over.
                    continue;
                }
                var name = getClassIdName(decltype);
                // A frame counts only when its class name parses as a ClassID member, so frames of
                // other classes are passed over on the way up.
                if (Enum.TryParse(name, out id))
                {
                    return new SourceLocation() { ClassID = id, FileLineNumber = fn.GetFileLineNumber() };
                }
            }
            // Without a match, the result carries id and the line number of the frame that ended
            // the walk.
            return new SourceLocation() { ClassID = id, FileLineNumber = fn.GetFileLineNumber() };
        }

        /// <summary>
        /// BCDをbyte型数値に変換する
        /// </summary>
        /// <param name="bcd">BCD値</param>
        /// <returns>byte型数値。不正な場合もそれなりにバイト数値に変換される。</returns>
        public static byte ReadBcd(byte bcd)
        {
            // High nibble is tens and low nibble units. Example: 0x42 gives 4 * 10 + 2 = 42.
            return (byte)(((bcd >> 4) * 10) + (bcd & 0x0f));
        }

        /// <summary>
        /// 数値をBCDに変換する
        /// </summary>
        /// <param name="number">BCD変換する数値(0-99)</param>
        /// <returns>BCD</returns>
        public static byte ConvertToBcd(byte number)
        {
            // Only the last two decimal digits are kept. Example: 142 gives ten 4 and unit 2, so
            // 0x42.
            int ten = (number % 100) / 10;  // 10の位
            int unit = number % 10;         // 1の位
            return (byte)((ten << 4) + unit);
        }

        /// <summary>
        /// 32bitの左ローテート
        /// </summary>
        /// <param name="val">値</param>
        /// <param name="n">シフト数</param>
        /// <returns>ローテートした値</returns>
        public static uint RotateLeft(uint val, int n)
        {
            // Example: 0x80000001 with n = 1 gives 0x00000003, the top bit wrapping round to bit
            // 0.
            return (val << n) | (val >> (32 - n));
        }
        #endregion

        #region PRIVATE_METHOD
        /// <summary>
        /// まとめて判定クラス名を取る
        /// </summary>
        /// <param name="type">型情報</param>
        /// <returns>クラス名</returns>
        private static string getClassIdName(Type type)
        {
            if (type.IsNested)
            {
                // For a nested type, FullName joins the outer and inner names with '+', and the
                // regex captures the segment between the last dot and the '+'. Example:
                // TaltaNia.Outer+Inner gives Outer, so methods of a nested type are attributed to
                // the outer class.
                var mt = Regex.Match(type.FullName, @"\.([^.+]+)\+");
                if (mt.Success)
                {
                    return mt.Groups[1].Value;
                }
            }
            // Top-level types, and nested types with no dot before the '+', use their own simple
            // name.
            return type.Name;
        }
        #endregion

        #region 抽出処理用共通メソッド
        /// <summary>
        /// データファイル群の存在チェック
        /// </summary>
        /// <param name="driveData">DriveData</param>
        /// <returns>true:存在する, false:存在しない</returns>
        public static bool ExistsDriveDataFiles(DriveData driveData)
        {
            // Both files share SavePath as a base name and differ only in extension.
            var headerPath = driveData.SavePath + ".aif";
            var dataPath = driveData.SavePath + ".sdd";

            bool isExists = false;

            // True only when both files exist; either one alone gives false.
            if (File.Exists(headerPath) && File.Exists(dataPath))
            {
                isExists = true;
            }

            return isExists;
        }
        #endregion

        /// <summary>
        /// 日付フォーマットyyyyMMddをyyyy/MM/ddに変換する
        /// </summary>
        /// <param name="isDateDataStr">年月日データ</param>
        /// <returns>年月日データ</returns>
        public static string DateFormatChangeYYYYMMDD(string isDateDataStr)
        {
            // Fixed positions: characters 0 to 3 are the year, 4 and 5 the month, 6 and 7 the day.
            // Nothing checks that they are digits, and input shorter than eight characters makes
            // Substring throw.
            isDateDataStr = isDateDataStr.Substring(0, 4) + "/"
                            + isDateDataStr.Substring(4, 2) + "/"
                            + isDateDataStr.Substring(6, 2);
            return isDateDataStr;
        }

        /// <summary>
        /// 日付フォーマットyyyyMMddhhmmssをyyyy/MM/dd hh:mm:ssに変換する
        /// </summary>
        /// <param name="isDateDataStr">年月日データ</param>
        /// <returns>年月日データ</returns>
        public static string DateFormatChangeYYYYMMDDhhmmss(string isDateDataStr)
        {
            // 西暦年
            string year = isDateDataStr.Substring(0, 4);
            // 月
            string month = isDateDataStr.Substring(4, 2);
            // 日
            string day = isDateDataStr.Substring(6, 2);
            // 時
            string hour = isDateDataStr.Substring(8, 2);
            // 分
            string min = isDateDataStr.Substring(10, 2);
            // 秒
            string sec = isDateDataStr.Substring(12, 2);

            // Same fixed-position slicing over 14 characters, with characters 8 to 13 giving hour,
            // minute and second.
            isDateDataStr = year + "/" + month + "/" + day
                            + " " + hour + ":" + min + ":" + sec;
            return isDateDataStr;
        }

        /// <summary>
        /// IDECarrierIDの判別メソッド
        /// </summary>
        /// <param name="isCheckTarget">判定対象文字列</param>
        /// <returns>True：正常　False：異常</returns>
        public static bool IsHex(string isCheckTarget)
        {
            try
            {
                // 空ならFalse
                if (string.IsNullOrEmpty(isCheckTarget))
                {
                    return false;
                }

                // 16進数ではないならFalse
                foreach (var isCheck in isCheckTarget)
                {
                    // Uri.IsHexDigit accepts 0 to 9, a to f and A to F.
                    if (!Uri.IsHexDigit(isCheck))
                    {
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 全角比較メソッド
        /// </summary>
        /// <param name="isCheckTarget">判定対象</param>
        /// <returns>True:正常 False:異常</returns>
        public static bool IsAllHankaku(string isCheckTarget)
        {
            // 判定対象の文字列を、全角を基準に文字数を判定する
            try
            {
                // Code page 932 writes single-byte characters as one byte and others as two, so
                // the byte count equals the character count only when every character is
                // single-byte. A null argument throws and reaches the catch, giving false.
                if (System.Text.Encoding.GetEncoding(932).GetBytes(isCheckTarget).Length != isCheckTarget.Length)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 半角数値メソッド
        /// </summary>
        /// <param name="isCheckTarget">判定対象</param>
        /// <returns>True:正常 False:異常</returns>
        public static bool IsDigit(string isCheckTarget)
        {
            // 空の場合は、fale
            if (isCheckTarget is null)
            {
                return false;
            }

            // 長さ0は、false
            if (isCheckTarget.Length <= 0)
            {
                return false;
            }

            foreach (var c in isCheckTarget)
            {
                // Only ASCII '0' to '9' pass, unlike char.IsDigit, which also accepts other
                // Unicode decimal digits.
                if (c < '0' || '9' < c)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 半角英数字メソッド
        /// </summary>
        /// <param name="isCheckTarget">判定対象</param>
        /// <returns>True:正常 False:異常</returns>
        public static bool IsAllAlphanumeric(string isCheckTarget)
        {
            try
            {
                // The + needs at least one character, so an empty string gives false; null makes
                // IsMatch throw, and the catch turns that into false.
                return new Regex("^[0-9a-zA-Z]+$").IsMatch(isCheckTarget);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 半角英数記号メソッド
        /// </summary>
        /// <param name="isCheckTarget">判定対象</param>
        /// <returns>True:正常 False:異常</returns>
        public static bool IsAllAlphanumericAndSymbol(string isCheckTarget)
        {
            try
            {
                // The ranges !-/, :-@, [-` and {-~, together with the letters and digits, cover
                // every printable ASCII character except the space, and ¥ is also allowed.
                return new Regex("^[a-zA-Z0-9!-/:-@¥[-`{-~]+$").IsMatch(isCheckTarget);
            }
            catch (Exception)
            {
                return false;
            }
        }
        
        /// <summary>
        /// 角カッコのエスケープ
        /// </summary>
        /// <param name="text">対象文字列</param>
        /// <returns>エスケープ後の文字列</returns>
        public static string ChangeBrackets(string text)
        {
            try
            {
                if (text == null)
                {
                    return text;
                }

                if (text == "")
                {
                    return text;
                }

                // Example: a[b] becomes a\[b\], each bracket prefixed with a backslash.
                string newText = text.Replace("[", "\\[")
                                     .Replace("]", "\\]");
                return newText;
            }
            catch 
            {
                return text;
            }
        }

       
    }
}
