/*
 * Holds one recording's measurement samples in a fixed array of BaseMicro.ExpandDataMax entries,
 * each created up front so indexing never meets null, along with its start and end times.
 */
using System;

namespace TaltaNia
{
    public class MeasurementDataInfo
    {
        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public uint Position { get; set; }

        public DateTime StartPreset { get; set; }

        public MeasurementData[] DataList = new MeasurementData[BaseMicro.ExpandDataMax];

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public MeasurementDataInfo()
        {
            for (int i = 0; i < DataList.Length; i++)
            {
                DataList[i] = new MeasurementData();
            }
        }
    }
}
