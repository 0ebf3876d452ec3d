using System;

namespace TaltaNia
{
    /// <summary>
    /// 最高速度情報
    /// </summary>
    public class MaxSpeedInfo
    {
        /// <summary>
        /// 最高速度（0.1km/h単位）
        /// </summary>
        public int Speed { get; set; }

        /// <summary>
        /// 最高速度に達した日時（範囲内で最初に達したサンプルの時刻）
        /// </summary>
        public DateTime Time { get; set; }
    }
}
