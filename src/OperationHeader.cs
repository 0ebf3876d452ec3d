/*
 * Describes the 78-byte header of an operation data file as a struct laid out for marshaling, with
 * Pack = 1 so the fields sit back to back: two code bytes, two 6-byte timestamps, a 20-byte
 * vehicle code, three 8-byte codes and five 4-byte area codes. A default-constructed struct has
 * null arrays, and the timestamp setters write into arrays that must already exist, while
 * SetCarCode allocates its own. The getters turn raw bytes into DateTime, string or int values and
 * return DateTime.MinValue, an empty string or -1 when conversion fails. Numeric codes are read
 * digit by digit through atoi_kai, while the tachograph ID is parsed as Shift_JIS text.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace TaltaNia
{
    /// <summary>
    /// 作表運行データファイル ヘッダ部構造体
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 78)]
    public struct OperationHeader
    {

        /// <summary>
        /// 	0:携帯記録計
        /// 	1:MT受信機
        /// 	2:SD受信機
        /// </summary>
        public byte DriveCode;

        /// <summary>
        /// 作成コード
        ///  0x00（変更無し）
        ///  0x01（編集）
        /// </summary>
        public byte CreateCode;

        /// <summary>
        /// 記録開始年月日時分秒
        /// 秒は0.5秒単位(奇数時は0.5加える)
        /// BCD
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] RecStartTimestamp;

        /// <summary>
        /// 記録終了年月日時分秒
        /// 秒は0.5秒単位(奇数時は0.5加える)
        /// BCD
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] RecEndTimestamp;

        /// <summary>
        /// 車両コード
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] CarCode;

        /// <summary>
        /// デジタコID
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] DigiTachoID;

        /// <summary>
        /// 乗務員コード
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] DriverCode;

        /// <summary>
        /// 助手コード
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] AssistantCode;

        /// <summary>
        /// 地区コード1
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] AreaCode1;

        /// <summary>
        /// 地区コード2
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] AreaCode2;

        /// <summary>
        /// 地区コード3
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] AreaCode3;

        /// <summary>
        /// 地区コード4
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] AreaCode4;

        /// <summary>
        /// 地区コード5
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] AreaCode5;

        /// <summary>
        /// 構造体サイズ(78バイト)
        /// </summary>
        public static readonly int MarshalSize = Marshal.SizeOf(typeof(OperationHeader));

        /// <summary>
        /// 文字部分の文字コード(日本語_Shift_JIS)を扱う Encoding
        /// </summary>
        private static readonly Encoding cp932 =
            System.Text.Encoding.GetEncoding(932);

        /// <summary>
        /// 記録開始年月日時分秒を取得する(0.5秒単位に丸めない)
        /// </summary>
        /// <returns>記録開始年月日時分秒</returns>
        public DateTime GetRecStartTimestamp()
        {
            try
            {
                // Bytes 0 to 4 are BCD-coded year, month, day, hour and minute; only two year
                // digits are stored, so 2000 is added back.
                int year = CommonLib.ReadBcd(RecStartTimestamp[0]) + 2000;
                int month = CommonLib.ReadBcd(RecStartTimestamp[1]);
                int day = CommonLib.ReadBcd(RecStartTimestamp[2]);
                int hour = CommonLib.ReadBcd(RecStartTimestamp[3]);
                int minute = CommonLib.ReadBcd(RecStartTimestamp[4]);
                // The last byte is a plain binary count of half seconds, not BCD: 75 gives second
                // 37 and 500 ms, and 74 gives exactly 37 s.
                int second = RecStartTimestamp[5] / 2;
                int millisecond = (RecStartTimestamp[5] % 2) * 500;
                return new DateTime(year, month, day, hour, minute, second, millisecond);
            }
            catch
            {
                // A zeroed or corrupt header, such as month 0 or a seconds byte of 120 (second
                // 60), makes the DateTime constructor throw; a null array also ends here.
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// 記録開始年月日時分秒を設定する(0.5秒単位に丸めない)
        /// </summary>
        /// <param name="timestamp">タイムスタンプ</param>
        public void SetRecStartTimestamp(DateTime timestamp)
        {
            // Writes into the existing six-byte array, so RecStartTimestamp must be allocated
            // first; the year is stored modulo 100 and GetRecStartTimestamp adds 2000 back.
            RecStartTimestamp[0] = CommonLib.ConvertToBcd((byte)(timestamp.Year % 100));
            RecStartTimestamp[1] = CommonLib.ConvertToBcd((byte)(timestamp.Month));
            RecStartTimestamp[2] = CommonLib.ConvertToBcd((byte)(timestamp.Day));
            RecStartTimestamp[3] = CommonLib.ConvertToBcd((byte)(timestamp.Hour));
            RecStartTimestamp[4] = CommonLib.ConvertToBcd((byte)(timestamp.Minute));
            // Inverse of the half-second decoding: 37.750 s gives 37*2 + 750/500 = 75, and integer
            // division drops the rest, so 37.499 s gives 74.
            RecStartTimestamp[5] = (byte)(timestamp.Second * 2 + timestamp.Millisecond / 500);
        }
        
        /// <summary>
        /// 記録終了年月日時分秒を取得する(0.5秒単位に丸めない)
        /// </summary>
        /// <returns>記録終了年月日時分秒</returns>
        public DateTime GetRecEndTimestamp()
        {
            // Same decoding and the same MinValue fallback as GetRecStartTimestamp, applied to the
            // end timestamp.
            try
            {
                int year = CommonLib.ReadBcd(RecEndTimestamp[0]) + 2000;
                int month = CommonLib.ReadBcd(RecEndTimestamp[1]);
                int day = CommonLib.ReadBcd(RecEndTimestamp[2]);
                int hour = CommonLib.ReadBcd(RecEndTimestamp[3]);
                int minute = CommonLib.ReadBcd(RecEndTimestamp[4]);
                int second = RecEndTimestamp[5] / 2;
                int millisecond = (RecEndTimestamp[5] % 2) * 500;
                return new DateTime(year, month, day, hour, minute, second, millisecond);
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// 記録終了年月日時分秒を設定する(0.5秒単位に丸めない)
        /// </summary>
        /// <param name="timestamp">タイムスタンプ</param>
        public void SetRecEndTimestamp(DateTime timestamp)
        {
            // Same encoding as SetRecStartTimestamp; RecEndTimestamp must already hold six bytes.
            RecEndTimestamp[0] = CommonLib.ConvertToBcd((byte)(timestamp.Year % 100));
            RecEndTimestamp[1] = CommonLib.ConvertToBcd((byte)(timestamp.Month));
            RecEndTimestamp[2] = CommonLib.ConvertToBcd((byte)(timestamp.Day));
            RecEndTimestamp[3] = CommonLib.ConvertToBcd((byte)(timestamp.Hour));
            RecEndTimestamp[4] = CommonLib.ConvertToBcd((byte)(timestamp.Minute));
            RecEndTimestamp[5] = (byte)(timestamp.Second * 2 + timestamp.Millisecond / 500);
        }

        /// <summary>
        /// 車両コードを文字列で取得する
        /// </summary>
        /// <returns>車両コード</returns>
        public string GetCarCodeText()
        {
            try
            {
                // Decodes all 20 bytes as code page 932, then drops NUL padding and surrounding
                // whitespace, so a short code stored by SetCarCode comes back without its zero
                // fill.
                return cp932.GetString(CarCode).Replace("\0", string.Empty).Trim();
            }
            catch (ArgumentException)
            {
                // ArgumentNullException derives from ArgumentException, so a null CarCode also
                // yields an empty string.
                return string.Empty;
            }
        }

        /// <summary>
        /// 車両コードを設定する
        /// </summary>
        /// <param name="value">車両コード</param>
        public void SetCarCode(byte[] value)
        {
            // Always allocates a fresh 20-byte array, so the field keeps its marshaled size
            // whatever the input length.
            this.CarCode = new byte[20];
            for (int i = 0; i < CarCode.Length; i++)
            {
                // Copies at most 20 bytes: a shorter value leaves the remaining bytes zero, and a
                // longer one is cut off at 20.
                if (value.Length <= i) break;
                this.CarCode[i] = value[i];
            }
        }

        /// <summary>
        /// デジタルタコグラフIDを取得する
        /// </summary>
        /// <returns>デジタルタコグラフID</returns>
        public int GetDigiTachoID()
        {
            try
            {
                int result = 0;
                // int.TryParse sets result to 0 on failure, so -1 is assigned explicitly to mark
                // text that isn't a valid integer.
                if (!int.TryParse(cp932.GetString(DigiTachoID), out result))
                {
                    result = -1;
                }
                return result;
            }
            catch
            {
                // Reached when decoding itself throws, for example when DigiTachoID is null.
                return -1;
            }
        }

        /// <summary>
        /// 乗務員コードを取得する
        /// </summary>
        /// <returns>乗務員コード</returns>
        public int GetDriverCode()
        {
            try
            {
                // atoi_kai throws only when the array is null, as in a default struct; -1 can't
                // come from a real code, since 8 bytes give at most 166666665 and never a negative
                // value.
                return atoi_kai(DriverCode);
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// 助手コードを取得する
        /// </summary>
        /// <returns>助手コード</returns>
        public int GetAssistantCode()
        {
            try
            {
                return atoi_kai(AssistantCode);
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// 地区コード1を取得する
        /// </summary>
        /// <returns>地区コード1</returns>
        public int GetAreaCode1()
        {
            try
            {
                // Area codes are 4 bytes, so ASCII digits give at most 9999.
                return atoi_kai(AreaCode1);
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// 地区コード2を取得する
        /// </summary>
        /// <returns>地区コード2</returns>
        public int GetAreaCode2()
        {
            try
            {
                return atoi_kai(AreaCode2);
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// 地区コード3を取得する
        /// </summary>
        /// <returns>地区コード3</returns>
        public int GetAreaCode3()
        {
            try
            {
                return atoi_kai(AreaCode3);
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// 地区コード4を取得する
        /// </summary>
        /// <returns>地区コード4</returns>
        public int GetAreaCode4()
        {
            try
            {
                return atoi_kai(AreaCode4);
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// 地区コード5を取得する
        /// </summary>
        /// <returns>地区コード5</returns>
        public int GetAreaCode5()
        {
            try
            {
                return atoi_kai(AreaCode5);
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// 地区コード取得・乗務員コード取得処理
        /// FAXデジタコだとコードが右から詰まっていたので、昔のVP用の処理を導入。
        /// </summary>
        /// <param name="datap">バイト列</param>
        /// <returns>コード</returns>
        private int atoi_kai(byte[] datap)
        {
            int k;
            int ato;

            // Accumulates the low four bits of each byte as a decimal digit, most significant
            // first: "0012" (0x30 0x30 0x31 0x32) gives ((0*10+0)*10+1)*10+2 = 12.
            ato = 0;
            // Every byte counts as a digit, padding included: a space (0x20) or NUL contributes 0,
            // so leading padding in a right-aligned code has no effect, while each trailing
            // padding byte multiplies the value by ten.
            for (k = 0; k < datap.Length; k++)
            {
                //コードには先頭が3のASKII文字が入力されている。
                ato = (ato * 10 + (datap[k] & 0xF));
            }

            // An empty array returns 0.
            return ato;
        }
    }
}
