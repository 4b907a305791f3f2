/*
 * Holds the first and last cell names of a chart range, such as A2 and D6.
 */
namespace GALDALOR.Sesam.Framework.TFV
{
    public class ChartLimits
    {
        public string FirstCellName
        { get; set; }

        public string LastCellName
        { get; set; }
    }
}
