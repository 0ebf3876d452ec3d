using System;

namespace TaltaNia
{
    /// <summary>
    /// 停車情報（Constants.Times.StopTimeSpan 以上続いた停車）
    /// </summary>
    public class StopTimeInfo
    {
        /// <summary>
        /// 停車終了日時（停車の最後のサンプルの0.5秒後。走行再開、または記録終了の時刻）
        /// </summary>
        public DateTime EndTimestamp { get; set; }
    }
}
