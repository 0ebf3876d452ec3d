/*
 * Converts between byte arrays and blittable-layout structs by pinning the array so the marshaller
 * can copy through its fixed address. The two methods mirror each other.
 */
using System;
using System.Runtime.InteropServices;

namespace TaltaNia
{
    /// <summary>
    /// バイト配列と構造体の相互変換
    /// </summary>
    public static class MarshalUtils
    {
        /// <summary>
        /// バイト配列の先頭から構造体を生成する
        /// </summary>
        public static T ByteArrayToStructure<T>(byte[] buf) where T : struct
        {
            // Pinning keeps the GC from moving buf while its raw address is used. buf must hold at
            // least Marshal.SizeOf(T) bytes, because that many are read from its start.
            GCHandle handle = GCHandle.Alloc(buf, GCHandleType.Pinned);
            try
            {
                return (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
            }
            finally
            {
                // Frees the pin even when marshalling throws.
                handle.Free();
            }
        }

        /// <summary>
        /// 構造体をバイト配列に変換する
        /// </summary>
        public static byte[] StructureToByteArray<T>(T obj) where T : struct
        {
            byte[] buf = new byte[Marshal.SizeOf(typeof(T))];
            GCHandle handle = GCHandle.Alloc(buf, GCHandleType.Pinned);
            try
            {
                // The buffer is new, so there is no old content to release (false).
                Marshal.StructureToPtr(obj, handle.AddrOfPinnedObject(), false);
                return buf;
            }
            finally
            {
                handle.Free();
            }
        }
    }
}
