/*
 * A single measurement, starting with Speed at Constants.UnrecordedSpeed and with Engine and
 * Distance at zero.
 */
using System;

namespace TaltaNia
{
    /// <summary>
    /// 計測データ。
    /// </summary>
    public class MeasurementData
    {
        public UInt16 Speed { get; set; }
        public UInt16 Engine { get; set; }
        public UInt32 Distance { get; set; }

        public MeasurementData()
        {
            Speed = Constants.UnrecordedSpeed;
            Engine = 0;
            Distance = 0;
        }
    }
}
