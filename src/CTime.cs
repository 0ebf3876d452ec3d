using System;
using System.Runtime.InteropServices;

namespace TaltaNia
{
    /// <summary>
    /// デジタコのC時間（Constants.Times.DeviceDefaultTimeStampからの累積秒数、4バイト）
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct CTime
    {
        /// <summary>
        /// 累積秒数
        /// </summary>
        public UInt32 Time;

        public CTime(uint time)
        {
            Time = time;
        }

        /// <summary>
        /// 日時に変換する
        /// </summary>
        public DateTime ToDateTime()
        {
            return CommonLib.ToDateTime(Time);
        }
    }
}
