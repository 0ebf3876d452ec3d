using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace TaltaNia
{
    /// <summary>
    /// 構造体のバイトオーダー変換
    /// </summary>
    public static class EndianUtils
    {
        /// <summary>
        /// bufのoffsetから構造体Tの大きさ分を複写し、ビッグエンディアン指定のフィールドを反転して返す（bufは変更しない）
        /// </summary>
        public static byte[] ConvertByteOrder<T>(byte[] buf, int offset) where T : struct
        {
            byte[] ret = new byte[Marshal.SizeOf(typeof(T))];
            Array.Copy(buf, offset, ret, 0, ret.Length);
            FixByteOrder<T>(ret, 0);
            return ret;
        }

        /// <summary>
        /// bufのoffsetにある構造体Tのビッグエンディアン指定のフィールドをその場で反転する
        /// （入れ子の構造体はその型で個別に呼び出す）
        /// </summary>
        public static void FixByteOrder<T>(byte[] buf, int offset) where T : struct
        {
            // The machine order is little endian, so only BigEndian fields need reversing.
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                EndianAttribute attr = (EndianAttribute)Attribute.GetCustomAttribute(field, typeof(EndianAttribute));
                if (attr == null || attr.Endian != Endian.BigEndian)
                {
                    continue;
                }
                int fieldOffset = offset + Marshal.OffsetOf(typeof(T), field.Name).ToInt32();
                Array.Reverse(buf, fieldOffset, Marshal.SizeOf(field.FieldType));
            }
        }
    }
}
