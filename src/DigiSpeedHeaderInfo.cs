using System;
using System.Runtime.InteropServices;

namespace TaltaNia
{
    /// <summary>
    /// 速度データのヘッダ情報1（運行の先頭、32バイト）
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 32)]
    public struct DigiSpeedHeader1Info
    {
        [FieldOffset(0), Endian(Endian.BigEndian)]
        public UInt32 DriveNo;

        [FieldOffset(4), Endian(Endian.BigEndian)]
        public CTime CreateTime;

        [FieldOffset(8), Endian(Endian.BigEndian)]
        public UInt32 DriverCode;

        [FieldOffset(12), Endian(Endian.BigEndian)]
        public UInt64 DigiTachoID;

        [FieldOffset(20), Endian(Endian.BigEndian)]
        public UInt32 SerialNo;

        [FieldOffset(24), Endian(Endian.BigEndian)]
        public UInt32 Distance;

        public readonly static int MarshalSize = Marshal.SizeOf(typeof(DigiSpeedHeader1Info));
    }

    /// <summary>
    /// 速度データのヘッダ情報2（途中の時刻、16バイト）
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct DigiSpeedHeader2Info
    {
        [FieldOffset(4), Endian(Endian.BigEndian)]
        public CTime CreateTime;

        public readonly static int MarshalSize = Marshal.SizeOf(typeof(DigiSpeedHeader2Info));
    }

    /// <summary>
    /// 速度データ（4バイト）
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public struct DigiSpeedInfo
    {
        [FieldOffset(0)]
        public Byte Kind;

        [FieldOffset(1)]
        public Byte Count;

        [FieldOffset(2), Endian(Endian.BigEndian)]
        public UInt16 Speed;

        public readonly static int MarshalSize = Marshal.SizeOf(typeof(DigiSpeedInfo));
    }
}
