using System;
using System.Collections.Generic;

using SpreadsheetLight;
using SpreadsheetLight.Charts;

namespace GALDALOR.Sesam.Framework.TFV
{
    /// <summary>
    /// Per-sheet state: rowIndexUsed is the last 1-based row used, and firstColumnIndex is the
    /// column holding directions and the label.
    /// </summary>
    public class CreateSpreadSheetLightChart
    {
        private int firstColumnIndex;
        private int rowIndexUsed;

        /// <summary>
        /// Of the data set go throught each hotspot one by one
        /// </summary>
        /// <param name="sl"></param>
        /// <param name="memberHotSpotData"></param>
        public void CreateAnExcelWorksheet(SLDocument sl, List<MemberHotSpotData> memberHotSpotData)
        {
            // Charts start at top 1, left 9 in SetChartPosition units, to the right of the data
            // columns.
            double chartTop = CreateSpreadSheetLightChartConstants.NormalStartPositionTop;
            double chartLeft = CreateSpreadSheetLightChartConstants.NormalStartPositionLeft;
            rowIndexUsed = 1; // Cell A1 is where we can begin...
            firstColumnIndex = 1; // Cell A1...
            foreach (var hotSpot in memberHotSpotData)
            {
                AddDataCreateChart(sl, hotSpot, ref chartTop, ref chartLeft);
            }
        }

        /// <summary>
        /// Add the data for one hotspot to the excel work sheet
        /// </summary>
        /// <param name="sl"></param>
        /// <param name="memberHotSpot"></param>
        /// <param name="chartTop"></param>
        /// <param name="chartLeft"></param>
        private void AddDataCreateChart(SLDocument sl, MemberHotSpotData memberHotSpot, ref double chartTop, ref double chartLeft)
        {
            // Each block places its frequency row at firstRowIndex, with one direction row per
            // line beneath it.
            int firstRowIndex = rowIndexUsed + 1;
            int lastColumnIndex = 0;

            HotSpotDataSizes sizes = AddDataToTheExcelWorkSheet(sl, memberHotSpot, ref lastColumnIndex);

            // After this increment, rowIndexUsed equals the last data row. With 3 frequencies and
            // 2 directions starting at row 1, the range is A2:D4.
            ++rowIndexUsed; // Add a row before starting to add the next data set...

            ChartLimits limits = BasicHelpers.GetChartLimits(firstColumnIndex, firstRowIndex, lastColumnIndex, rowIndexUsed);
            // The label goes in the corner cell, where the frequency row meets the direction
            // column, and it is part of the chart range.
            sl.SetCellValue(limits.FirstCellName, CreateSpreadSheetLightChartConstants.FirstCellName);
            // Each direction row becomes one series, with the frequency row taken as the x values.
            SLChart chart = sl.CreateChart(limits.FirstCellName, limits.LastCellName, new SLCreateChartOptions { RowsAsDataSeries = true });
            chart.SetChartType(SLScatterChartType.ScatterWithSmoothLinesAndMarkers);
            double chartHeight = BasicHelpers.GetTheChartHeight(sizes.NumberOfDirections);
            double chartWidth = BasicHelpers.GetTheChartWidth(sizes.NumberOfFrequencies);
            chart.SetChartPosition(chartTop, chartLeft, chartTop + chartHeight, chartLeft + chartWidth);
            BasicHelpers.SetChartTextData(sl, memberHotSpot, chart);
            sl.InsertChart(chart);
            SetPositionForNextDataSetAndChart(ref chartTop, chartHeight);
        }

        /// <summary>
        /// Add the data for on hotspot to the excel worksheet.
        /// The frequencies are written on the first row, followed by one row
        /// per direction with the direction and its stress transfer function data.
        /// </summary>
        /// <param name="sl"></param>
        /// <param name="memberHotSpot"></param>
        /// <param name="lastColumnIndex"></param>
        /// <returns>Number of directions (rows) and number of frequencies (columns)</returns>
        private HotSpotDataSizes AddDataToTheExcelWorkSheet(SLDocument sl,
                                                   MemberHotSpotData memberHotSpot,
                                                   ref int lastColumnIndex)
        {
            // Only the first entry's frequencies are written, so all directions are taken to share
            // them.
            var sizes = new HotSpotDataSizes();

            int numberOfRows = 0;
            int numberOfColumns = 0;
            bool firstDataList = true;
            foreach (var listOfDirection in memberHotSpot.DirectionAndTransferData)
            {
                foreach (DirectionAndTransfer directionAndTransfer in listOfDirection)
                {
                    int columnIndex = firstColumnIndex;
                    if (firstDataList)
                    {
                        numberOfColumns = directionAndTransfer.Frequencies.Count;
                        foreach (var frequencyValue in directionAndTransfer.Frequencies)
                        {
                            // The frequency row sits one below rowIndexUsed and starts in the
                            // column after firstColumnIndex.
                            sl.SetCellValue(rowIndexUsed + 1, ++columnIndex, frequencyValue);
                        }
                        lastColumnIndex = columnIndex;
                        columnIndex = firstColumnIndex;
                        firstDataList = false;
                    }

                    ++rowIndexUsed;
                    ++numberOfRows;
                    sl.SetCellValue(rowIndexUsed + 1, columnIndex, directionAndTransfer.Direction);
                    foreach (var stressAmplitude in directionAndTransfer.StressAmplitudes)
                    {
                        sl.SetCellValue(rowIndexUsed + 1, ++columnIndex, stressAmplitude);
                    }

                }

            }
            sizes.NumberOfDirections = numberOfRows;
            sizes.NumberOfFrequencies = numberOfColumns;

            return sizes;
        }

        /// <summary>
        /// The next chart goes one unit below this one. The next block starts at whichever is
        /// lower, the end of the data or the chart top, truncated to an int. For example, top 1 and
        /// height 20 give 22; with rowIndexUsed 4, the next block starts at row 23.
        /// </summary>
        private void SetPositionForNextDataSetAndChart(ref double chartTop, double chartHeight)
        {
            chartTop += chartHeight + 1;

            double newRowIndex = rowIndexUsed + 1;
            chartTop = Math.Max(newRowIndex, chartTop);
            rowIndexUsed = (int)chartTop;
        
        }
    }
}
