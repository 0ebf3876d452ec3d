/*
 * Holds a card's management information, its format time plus raw bytes, and turns it into a
 * buffer that is always exactly BaseMicro.ManageInfoSize bytes long.
 */
using System;

namespace TaltaNia
{
    /// <summary>
    /// カードの管理情報（BaseMicro.ManageInfoSizeバイト、.sddにも保存される）
    /// </summary>
    public struct ManageInfo
    {
        /// <summary>
        /// フォーマット日時
        /// </summary>
        public CTime FormatTime;

        /// <summary>
        /// 管理情報の生データ
        /// </summary>
        public byte[] Data;

        /// <summary>
        /// 管理情報をバイト配列に変換する（読み込んでいない場合は0xFFで埋めたもの）
        /// </summary>
        public byte[] ToByteArray()
        {
            byte[] buf = new byte[BaseMicro.ManageInfoSize];
            if (Data != null)
            {
                // Copies at most the buffer length. Shorter Data leaves the remaining bytes at
                // zero, and longer Data is cut off at the buffer size.
                Array.Copy(Data, buf, Math.Min(Data.Length, buf.Length));
            }
            else
            {
                // If no Data has been read, every byte is set to 0xFF instead of the default zero.
                for (int i = 0; i < buf.Length; i++)
                {
                    buf[i] = 0xFF;
                }
            }
            return buf;
        }
    }
}
