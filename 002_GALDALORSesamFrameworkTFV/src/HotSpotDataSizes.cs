/*
 * Row and column counts of one hot spot, used to size its chart.
 */
namespace GALDALOR.Sesam.Framework.TFV
{
    public class HotSpotDataSizes
    {
        public double NumberOfDirections
        { get; set; }

        public double NumberOfFrequencies
        { get; set; }
    }
}
