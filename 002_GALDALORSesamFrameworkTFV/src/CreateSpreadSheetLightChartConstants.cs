/*
 * Fixed texts, font and sizes for the SpreadsheetLight charts, read by BasicHelpers and the chart
 * builder.
 */
namespace GALDALOR.Sesam.Framework.TFV
{
    public class CreateSpreadSheetLightChartConstants
    {
        public const string HotSpotCodeText = ", ";
        public const string HotSpotNumberText = "Hot-Spot Number = ";
        public const string HotSpotPositionText = ", Position = ";
        public const string HotSpotTitleFont = "Verdana";
        public const int HotSpotTitleFontSize = 8;

        public const string FirstCellName = "Wave Dir";

        public const string PrimaryTextAxisTitle = "Wave Frequencies";
        public const string PrimaryValueAxisTitle = "Hot-Spot Stress Range Transfer Function";

        /// <summary>
        /// Sizes and start positions are in the row and column units that SetChartPosition takes.
        /// Chart height grows past 20 only when there are more than 14 directions.
        /// </summary>
        public const double NormalChartHeight = 20;
        public const double NormalChartWidth = 7.5;
        public const double NormalNumberOfDirections = 14;

        public const double NormalStartPositionLeft = 9;
        public const double NormalStartPositionTop = 1;
    }
}
