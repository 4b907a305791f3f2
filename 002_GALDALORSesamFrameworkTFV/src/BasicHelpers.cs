/*
 * Static helpers shared by the Excel writers. They turn column indexes into spreadsheet cell
 * names, build the header row and column count for one hot spot, size each chart from its
 * direction count, and set a SpreadsheetLight chart's legend, title and axis titles.
 * CreateExcelBook uses the column-name, header and column-count helpers. The chart helpers read
 * their texts and sizes from CreateSpreadSheetLightChartConstants.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using SpreadsheetLight;
using SpreadsheetLight.Charts;

namespace GALDALOR.Sesam.Framework.TFV
{
    public static class BasicHelpers
    {
        /// <summary>
        /// Takes one-based column indexes and subtracts one for the zero-based GetExcelColumnName.
        /// So firstColumnIndex 1, firstRowIndex 2, lastColumnIndex 4 and rowIndexUsed 6 give the
        /// range A2 to D6.
        /// </summary>
        public static ChartLimits GetChartLimits(int firstColumnIndex,
                                                 int firstRowIndex, 
                                                 int lastColumnIndex, 
                                                 int rowIndexUsed)
        {
            return new ChartLimits
            {
                FirstCellName = GetExcelColumnName(firstColumnIndex - 1) + firstRowIndex.ToString(CultureInfo.InvariantCulture),
                LastCellName = GetExcelColumnName(lastColumnIndex - 1) + rowIndexUsed.ToString(CultureInfo.InvariantCulture)
            };
        }

        /// <summary>
        /// The index is zero-based: 0 gives A and 25 gives Z. From 26 on a two-letter name is
        /// built, so 26 gives AA, 27 gives AB and 52 gives BA.
        /// </summary>
        public static string GetExcelColumnName(int columnIndex)
        {

            if (columnIndex < 26)
            {
                return ((char)('A' + columnIndex)).ToString(CultureInfo.InvariantCulture);
            }
            var firstChar = (char)('A' + columnIndex / 26 - 1);
            var secondChar = (char)('A' + columnIndex % 26);

            return string.Format("{0}{1}", firstChar, secondChar);
        }

        /// <summary>
        /// Returns 2n+1 names in the same column order that WriteTheNumericRows writes. For n = 2
        /// the list is Wave Direction, Frequency 1, Frequency 2, Stress Amplitude 1, Stress
        /// Amplitude 2.
        /// </summary>
        public static List<string> GetHeaderNames(int numberOfColumns)
        {
            var headerNames = new List<string> { "Wave Direction" };

            for (int i = 0; i < numberOfColumns; i++)
            {
                headerNames.Add("Frequency " + (i + 1).ToString(CultureInfo.InvariantCulture));
            }

            for (int i = 0; i < numberOfColumns; i++)
            {
                headerNames.Add("Stress Amplitude " + (i + 1).ToString(CultureInfo.InvariantCulture));
            }

            return headerNames;
        }

        /// <summary>
        /// The width comes only from the first direction entry of the first list. Returns 0 for a
        /// missing or empty list, or when either value list of that entry is null. dataSet itself
        /// must not be null, since it is dereferenced directly.
        /// </summary>
        public static int GetNumberOfColumns(MemberHotSpotData dataSet)
        {
            if (dataSet.DirectionAndTransferData == null)
            { return 0; }
            if (dataSet.DirectionAndTransferData.Count <= 0)
            { return 0; }
            if (dataSet.DirectionAndTransferData[0] == null)
            { return 0; }
            if (dataSet.DirectionAndTransferData[0].Count <= 0)
            { return 0; }

            DirectionAndTransfer directionAndTransfer = dataSet.DirectionAndTransferData[0][0];
            if (directionAndTransfer.Frequencies != null && directionAndTransfer.StressAmplitudes != null)
            {
                return directionAndTransfer.Frequencies.Count;
            }

            return 0;
        }

        public static double GetTheChartHeight(double numberOfDirections)
        {
            double chartHeight = CreateSpreadSheetLightChartConstants.NormalChartHeight;
            // NormalChartHeight is 20 and NormalNumberOfDirections is 14, so 14 or fewer
            // directions keep height 20. 20 directions give 20 + 6 = 26.
            if (numberOfDirections > CreateSpreadSheetLightChartConstants.NormalNumberOfDirections)
            {
                chartHeight += numberOfDirections - CreateSpreadSheetLightChartConstants.NormalNumberOfDirections;
            }
            return chartHeight;
        }

        public static double GetTheChartWidth(double numberOfFrequencies)
        {
            // The width at the moment does not depend on the number of frequencies.
            return CreateSpreadSheetLightChartConstants.NormalChartWidth;
        }

        /// <summary>
        /// Sets the legend position first, then the title, then both axis titles; each step touches
        /// a separate part of the chart.
        /// </summary>
        public static void SetChartTextData(SLDocument sl, MemberHotSpotData memberHotSpot, SLChart chart)
        {
            SetLegendPositionAndTitle(chart);
            SetChartTitle(sl, memberHotSpot, chart);
            SetAxisTitles(chart);
        }

        private static void SetAxisTitles(SLChart chart)
        {
            chart.PrimaryTextAxis.ShowTitle = true;
            chart.PrimaryTextAxis.Title.Text = CreateSpreadSheetLightChartConstants.PrimaryTextAxisTitle;
            chart.PrimaryValueAxis.ShowTitle = true;
            chart.PrimaryValueAxis.Title.Text = CreateSpreadSheetLightChartConstants.PrimaryValueAxisTitle;
        }

        private static void SetChartTitle(SLDocument sl, MemberHotSpotData memberHotSpot, SLChart chart)
        {
            var stylizedText = sl.CreateRstType();
            var font = sl.CreateFont();
            font.SetFont(CreateSpreadSheetLightChartConstants.HotSpotTitleFont,
                         CreateSpreadSheetLightChartConstants.HotSpotTitleFontSize);
            // The title is a single Verdana 8-point run joined from the constant pieces: number
            // text, hot-spot number, position text, position, a comma separator, then the code.
            stylizedText.AppendText(CreateSpreadSheetLightChartConstants.HotSpotNumberText + memberHotSpot.HotSpotNumber +
                                    CreateSpreadSheetLightChartConstants.HotSpotPositionText + memberHotSpot.Position +
                                    CreateSpreadSheetLightChartConstants.HotSpotCodeText + memberHotSpot.Code,
                                    font);
            chart.Title.SetTitle(stylizedText);
            chart.ShowChartTitle(false);
        }

        private static void SetLegendPositionAndTitle(SLChart chart)
        {
            chart.Legend.LegendPosition = DocumentFormat.OpenXml.Drawing.Charts.LegendPositionValues.Right;
        }
    }
}
