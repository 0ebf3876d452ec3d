using System;

namespace TaltaNia
{
    /// <summary>
    /// バイトオーダー
    /// </summary>
    public enum Endian
    {
        /// <summary>リトルエンディアン</summary>
        LittleEndian,
        /// <summary>ビッグエンディアン</summary>
        BigEndian,
    }

    /// <summary>
    /// 構造体フィールドのバイトオーダーを示す属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EndianAttribute : Attribute
    {
        /// <summary>
        /// バイトオーダー
        /// </summary>
        public Endian Endian { get; private set; }

        public EndianAttribute(Endian endian)
        {
            Endian = endian;
        }
    }
}
