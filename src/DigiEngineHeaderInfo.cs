using System;
using System.Runtime.InteropServices;

namespace TaltaNia
{
    /// <summary>
    /// HDC0200ヘッダ情報
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 32)]
    public struct DigiEngineHeaderInfo
    {
        /// <summary>
        /// Offsets follow the 32-byte record; the 8-byte DigiTachoID at 12 ends at 20, where
        /// SerialNo starts.
        /// </summary>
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

        /// <summary>
        /// Computed from the Size in StructLayout, so it is 32 even though the fields end at byte
        /// 28.
        /// </summary>
        public readonly static int MarshalSize = Marshal.SizeOf(typeof(DigiEngineHeaderInfo));

        public override string ToString()
        {
            return String.Format("<DigiSpeedHeaderInfo DriveNo={0}, CreateTime={1}, DriverCode={2}, DigiTachoID={3}, SerialNo={4}, Distance={5}",
                this.DriveNo,
                this.CreateTime.ToDateTime(),
                this.DriverCode,
                this.DigiTachoID,
                this.SerialNo,
                this.Distance);
        }
    }

    /// <summary>
    /// Four-byte record: Kind and Count are single bytes, so only Engine needs a byte order.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    public struct DigiEngineInfo
    {
        [FieldOffset(0)]
        public Byte Kind;

        [FieldOffset(1)]
        public Byte Count;

        [FieldOffset(2), Endian(Endian.BigEndian)]
        public UInt16 Engine;

        public readonly static int MarshalSize = Marshal.SizeOf(typeof(DigiEngineInfo));

        public override string ToString()
        {
            return String.Format("<DigiEngineInfo Kind=0x{0:X}, Count=0x{1:X}, Engine=0x{2:X}", this.Kind, this.Count, this.Engine);
        }
    }
}
