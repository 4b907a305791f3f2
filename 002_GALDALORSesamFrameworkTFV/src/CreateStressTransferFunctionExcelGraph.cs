using System;
using System.Collections.Generic;
using System.Globalization;
using Excel = Microsoft.Office.Interop.Excel;

namespace GALDALOR.Sesam.Framework.TFV
{
  /// <summary>
  /// Writes one worksheet per member, with one row per wave direction and one line chart per
  /// direction group of each hot spot, stacked down the sheet.
  /// </summary>
  public static class CreateStressTransferFunctionExcelGraph
  {
    public static void Create(ref Excel.Worksheet excelWorkSheet, List<MemberHotSpotData> data)
    {
      AddDataToWorkSheet(ref excelWorkSheet, ref data);
    }

    /// <summary>
    /// Fill in the data in the Excel Worksheet
    /// </summary>
    /// <param name="excelWorkSheet"></param>
    /// <param name="memberHotSpotData"></param>
    private static void AddDataToWorkSheet(ref Excel.Worksheet excelWorkSheet, 
      ref List<MemberHotSpotData> memberHotSpotData)
    {
      // An empty list leaves the worksheet untouched, including its name.
      if (memberHotSpotData.Count <= 0)
        return;

      // The sheet is named after the first hot spot's member, so the list is expected to hold a
      // single member.
      excelWorkSheet.Name = memberHotSpotData[0].MemberId.Trim();

      var excelChartPosition = new ExcelChartPosition
      {
        ColumnWidth = excelWorkSheet.Columns.ColumnWidth,
        RowHeight = excelWorkSheet.Rows.RowHeight
      };

      // Shared across all hot spots so the column heading row is written only once per sheet,
      // above the first data row.
      var newFwkFile = true;
      // Row counter runs on across hot spots and directions, so each data row lands below the
      // previous one.
      var irow = 0;

      foreach (var hotspot in memberHotSpotData)
      {
        var excelChartHeader = new ExcelChartHeader(
          hotspot.HotSpotNumber.ToString(CultureInfo.InvariantCulture),
          hotspot.Position.ToString(CultureInfo.InvariantCulture),
          hotspot.Code);

        foreach (var actDirection in hotspot.DirectionAndTransferData)
        {
          var newDirection = true;
          // Each group's chart names its series from its own directions only.
          excelChartHeader.Direction.Clear();
          // A null first cell marks a group with no rows, which produces no chart.
          var excelChartRanges = new ExcelChartRanges { FirstCellInRange = null };

          var icol = 0;

          foreach (var stressTransfer in actDirection)
          {
            CreateHotSpotGraphData(ref excelWorkSheet, ref excelChartRanges, ref newFwkFile,
              ref newDirection, ref irow, ref icol, ref excelChartHeader, stressTransfer);
          }

          if (excelChartRanges.FirstCellInRange != null)
          {
            // After the loop irow and icol point at the last amplitude cell of the last row,
            // closing the chart data block.
            excelChartRanges.LastCellInRange = excelWorkSheet.Cells[irow, icol];
            CreateTheGraph(ref excelChartHeader, ref excelChartPosition, ref excelWorkSheet, ref excelChartRanges);

            // Moves the next chart down by one chart height plus the gap, e.g. 80 + 350 + 50 = 480.
            excelChartPosition.Top = excelChartPosition.Top + excelChartPosition.Height + excelChartPosition.Skip;
          }
        }
      }
    }

    /// <summary>
    /// Fill in the data in the Excel Worksheet
    /// </summary>
    /// <param name="excelWorkSheet"></param>
    /// <param name="excelChartRanges"></param>
    /// <param name="newFwkFile"></param>
    /// <param name="newDirection"></param>
    /// <param name="irow"></param>
    /// <param name="icol"></param>
    /// <param name="excelChartHeader"></param>
    /// <param name="dir"></param>
    private static void CreateHotSpotGraphData(ref Excel.Worksheet excelWorkSheet,
      ref ExcelChartRanges excelChartRanges, ref bool newFwkFile, ref bool newDirection,
      ref int irow, ref int icol, ref ExcelChartHeader excelChartHeader, DirectionAndTransfer dir)
    {
      // Increment comes first, so the first data row is 1, or 2 once the heading has taken row 1.
      irow++;
      icol = 0;

      // Direction labels of the group are collected in row order; CreateTheGraph names each series
      // from this list by index.
      excelChartHeader.Direction.Add(dir.Direction.ToString(CultureInfo.InvariantCulture));

      if (newFwkFile)
      {
        WriteHeading(ref excelWorkSheet, dir, ref irow);
        newFwkFile = false;
      }

      // Row layout: column 1 holds the direction, then all frequencies, then all amplitudes.
      excelWorkSheet.Cells[irow, ++icol] = dir.Direction;

      foreach (var frequency in dir.Frequencies)
      {
        excelWorkSheet.Cells[irow, ++icol] = frequency;
      }

      // Only the group's first row fixes the ranges: its frequencies become the x-axis labels and
      // the amplitude block starts just after them. Later rows are assumed to have the same
      // frequency count.
      if (newDirection)
      {
        newDirection = false;

        var numberOfFrequencies = dir.Frequencies.Count;
        // With 3 frequencies written into columns 2 to 4, icol is 4, so the x-axis runs from
        // column 2 to 4 and amplitudes start at column 5.
        excelChartRanges.FirstXAxisCellInRange =
          excelWorkSheet.Cells[irow, icol + 1 - numberOfFrequencies];
        excelChartRanges.LastXAxisCellInRange = excelWorkSheet.Cells[irow, icol];
        excelChartRanges.FirstCellInRange = excelWorkSheet.Cells[irow, icol + 1];
      }

      foreach (var stressAmplitude in dir.StressAmplitudes)
      {
        excelWorkSheet.Cells[irow, ++icol] = stressAmplitude;
      }
    }

    /// <summary>
    /// Creates the graph
    /// </summary>
    /// <param name="excelChartHeader"></param>
    /// <param name="excelChartPosition"></param>
    /// <param name="excelWorkSheet"></param>
    /// <param name="excelChartRanges"></param>
    private static void CreateTheGraph(
      ref ExcelChartHeader excelChartHeader, ref ExcelChartPosition excelChartPosition,
      ref Excel.Worksheet excelWorkSheet, ref ExcelChartRanges excelChartRanges)
    {
      // Each call adds a new chart object at the current position; nothing already on the sheet is
      // removed.
      var chart = ((Excel.ChartObjects) excelWorkSheet.ChartObjects(Type.Missing)).Add(
        excelChartPosition.Left, excelChartPosition.Top, excelChartPosition.Width, excelChartPosition.Height)
        .Chart;

      var xlRange = excelWorkSheet.Range[excelChartRanges.FirstCellInRange, excelChartRanges.LastCellInRange];

      chart.ChartType = Excel.XlChartType.xlLine;
      chart.HasTitle = true;
      chart.ChartTitle.Font.Size = 10;
      chart.ChartTitle.Text = "Hot-Spot Number = " + excelChartHeader.HotSpotNumber +
                              ", Position = " + excelChartHeader.Position +
                              ", Code = " + excelChartHeader.Code + ".";
      // The source block holds only the amplitude columns, one series per row, so series order
      // matches the direction order in the header.
      chart.SetSourceData(xlRange);

      var i = 0;
      chart.HasLegend = true;
      foreach (
        Excel.Series series in (Excel.SeriesCollection) chart.SeriesCollection(Type.Missing))
      {
        // Throws if the chart yields more series than directions collected for this group.
        series.Name = "Wave direction = " + excelChartHeader.Direction[i++];
      }

      var xAxis = (Excel.Axis)chart.Axes(Excel.XlAxisType.xlCategory, Excel.XlAxisGroup.xlPrimary);
      xAxis.HasTitle = true;
      xAxis.AxisTitle.Text = "Frequencies";

      var yAxis = (Excel.Axis)chart.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary);
      yAxis.HasTitle = true;
      yAxis.AxisTitle.Text = "Stress Amplitudes";
      var xlRanges = excelWorkSheet.Range[excelChartRanges.FirstXAxisCellInRange,
        excelChartRanges.LastXAxisCellInRange];
      ((Excel.Axis)chart.Axes(Excel.XlAxisType.xlCategory, Excel.XlAxisGroup.xlPrimary)).CategoryNames = xlRanges;
    }

    /// <summary>
    /// Writes the heading in the Excel Workbook worksheet
    /// </summary>
    /// <param name="xlWorkSheet"></param>
    /// <param name="dir"></param>
    /// <param name="irow"></param>
    private static void WriteHeading(ref Excel.Worksheet xlWorkSheet, DirectionAndTransfer dir, ref int irow)
    {
      var col = 0;

      xlWorkSheet.Cells[irow, ++col] = "Direction";

      var frequencyNumber = 0;

      foreach (var frequency in dir.Frequencies)
      {
        frequencyNumber++;
        xlWorkSheet.Cells[irow, ++col] = $"Frequency {frequencyNumber}";
      }

      frequencyNumber = 0;
      foreach (var frequency in dir.Frequencies)
      {
        frequencyNumber++;
        xlWorkSheet.Cells[irow, ++col] = $"Stress Amplitude {frequencyNumber}";
      }

      // Advances the caller's row so the data row is written under the heading.
      irow++;
    }

    /// <summary>
    /// Class containing the header information needed to create the chart
    /// </summary>
    internal class ExcelChartHeader
    {
      internal ExcelChartHeader(string hotSpotNumber, string position, string code)
      {
        HotSpotNumber = hotSpotNumber;
        Position = position;
        Code = code;
        Direction = new List<string>();
      }

      internal string Code { get; private set; }
      internal List<string> Direction { get; set; }
      internal string HotSpotNumber { get; private set; }
      internal string Position { get; private set; }
    }

    /// <summary>
    /// Definion of the upper left position of each graph on the worksheet
    /// </summary>
    internal class ExcelChartPosition
    {
      /// <summary>
      /// Sizes and offsets are in points, as used by ChartObjects.Add.
      /// </summary>
      internal ExcelChartPosition()
      {
        Left = 450;
        Top = 80;
        Width = 450;
        Height = 350;
        Skip = 50;
      }

      internal double ColumnWidth { get; set; }
      internal double Height { get; set; }
      internal double Left { get; set; }
      internal double RowHeight { get; set; }
      internal double Skip { get; set; }
      internal double Top { get; set; }
      internal double Width { get; set; }
    }

    /// <summary>
    /// Class containing the range data for the chart
    /// </summary>
    internal class ExcelChartRanges
    {
      internal Excel.Range FirstCellInRange { get; set; }
      internal Excel.Range FirstXAxisCellInRange { get; set; }
      internal Excel.Range LastCellInRange { get; set; }
      internal Excel.Range LastXAxisCellInRange { get; set; }
    }
  }
}
