/*
 * Pairs the lowest and highest readings of one sample block; both are created empty, so callers
 * can set their fields directly.
 */
using TaltaNia;

namespace TaltaNia
{
    public class DispRangeGraphData
    {
        public DispRangeGraphData()
        {
            Min = new MeasurementData();
            Max = new MeasurementData();
        }

        public MeasurementData Min { get; set; }

        public MeasurementData Max { get; set; }
    }
}
