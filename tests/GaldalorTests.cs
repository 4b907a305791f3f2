/*
 * Parses a stress transfer function listing into a map from member name to hot spots, then checks
 * the three writers that turn it into spreadsheets: an xlsx with charts, a plain xlsx, and Excel
 * interop worksheets with chart objects. Map reads the listing beside the test assembly, or a
 * given file. It is parsed again for each use, because one test changes the parsed lists. The
 * written books are read back with the Open XML SDK, and the tests check sheet order, cell types,
 * values and chart series. The parser tests also check which tables are kept and that the listing
 * file is closed, even after a failed parse.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using GALDALOR.Sesam.Framework.TFV;
using Xunit;
using C = DocumentFormat.OpenXml.Drawing.Charts;
using Excel = Microsoft.Office.Interop.Excel;

// GaldalorListing.txt: members M2 (hot spots 1 and, in a later run, 3) and M1 (hot spots 1 and 2), a table before
// the first hot spot (direction 90) and, at M1's first hot spot, a table with no amplitude column (value 7).
public class GaldalorTests
{
    private static readonly string Listing = Path.Combine(Path.GetDirectoryName(typeof(GaldalorTests).Assembly.Location), "GaldalorListing.txt");

    private static SortedDictionary<string, List<MemberHotSpotData>> Map(string file = null)
    {
        var info = new FileInfo(file ?? Listing);
        // The API takes the FileInfo by ref.
        return CreateStressTransferFunctionData.CreateMemberMap(ref info);
    }

    private static string Xlsx() => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");

    /// <summary>
    /// Inline-string cells keep their text in InlineString, and numeric cells keep it in CellValue.
    /// </summary>
    private static string Text(Cell cell) => cell.InlineString?.InnerText ?? cell.CellValue?.Text;

    [Fact]
    public void FormPathWritesASheetPerMemberWithDataAndAChartPerHotSpot()
    {
        var map = Map();
        var file = Xlsx();
        Assert.True(new CreateSpreadSheetLight().BuildTheExcelWorkBook(file, ref map));

        using (var document = SpreadsheetDocument.Open(file, false))
        {
            var workbook = document.WorkbookPart;
            // Sheets come out M1 first, following the sorted map's key order rather than the
            // listing's order.
            Assert.Equal(new[] { "M1", "M2" }, workbook.Workbook.Sheets.Elements<Sheet>().Select(s => s.Name.Value));
            var m1 = (WorksheetPart)workbook.GetPartById(workbook.Workbook.Sheets.Elements<Sheet>().First().Id);
            var cells = m1.Worksheet.Descendants<Cell>().ToDictionary(c => c.CellReference.Value);
            Assert.Equal("Wave Dir", Text(cells["A2"]));
            Assert.Equal(CellValues.InlineString, cells["A2"].DataType.Value);
            // No data type means B2 is stored as a number, while the A2 label is an inline string.
            Assert.Null(cells["B2"].DataType);
            Assert.Equal(0.2, double.Parse(cells["C2"].CellValue.Text, System.Globalization.CultureInfo.InvariantCulture));
            // One row per wave direction of the first hot spot.
            Assert.Equal(new[] { "0", "90", "180" }, new[] { "A3", "A4", "A5" }.Select(r => Text(cells[r])));
            Assert.Equal("5.8", Text(cells["C5"]));

            var charts = m1.DrawingsPart.ChartParts.Select(p => p.ChartSpace).ToList();
            Assert.Equal(2, charts.Count);
            // The first hot spot's chart has one series per direction, each named by its numeric
            // direction.
            var first = charts.Single(c => c.Descendants<C.ScatterChartSeries>().Count() == 3);
            Assert.Equal(new[] { "0", "90", "180" },
                first.Descendants<C.ScatterChartSeries>().Select(s => s.SeriesText.Descendants<C.NumericValue>().Single().Text));
            // X values are the frequencies in row 2 of the member's own sheet.
            Assert.Equal("'M1'!$B$2:$C$2", first.Descendants<C.XValues>().First().Descendants<C.Formula>().Single().Text);
            var chart = first.GetFirstChild<C.Chart>();
            Assert.Equal("Hot-Spot Number = 1, Position = 2, CHORD", chart.Title.InnerText);
            Assert.Equal("Verdana", chart.Title.Descendants<DocumentFormat.OpenXml.Drawing.LatinFont>().Single().Typeface.Value);
            Assert.Equal(new[] { "Wave Frequencies", "Hot-Spot Stress Range Transfer Function" },
                chart.PlotArea.Elements<C.ValueAxis>().Select(a => a.Title.InnerText));

            var m2 = (WorksheetPart)workbook.GetPartById(workbook.Workbook.Sheets.Elements<Sheet>().Last().Id);
            Assert.Equal(2, m2.DrawingsPart.ChartParts.Count());
            // M2's two hot spots each have the directions 0 and 45, so each chart has two series.
            Assert.All(m2.DrawingsPart.ChartParts, p => Assert.Equal(2, p.ChartSpace.Descendants<C.ScatterChartSeries>().Count()));
        }
    }

    [Fact]
    public void ExcelBookHoldsHeaderAndOneRowPerDirection()
    {
        var map = Map();
        var file = Xlsx();
        Assert.True(new CreateExcelBook().BuildTheExcelWorkBook(file, ref map));

        using (var document = SpreadsheetDocument.Open(file, false))
        {
            var workbook = document.WorkbookPart;
            var m2 = (WorksheetPart)workbook.GetPartById(workbook.Workbook.Sheets.Elements<Sheet>().Single(s => s.Name == "M2").Id);
            var rows = m2.Worksheet.Descendants<Row>().Select(r => r.Elements<Cell>().Select(c => c.CellValue.Text).ToArray()).ToList();
            Assert.Equal(new[] { "Wave Direction", "Frequency 1", "Frequency 2", "Frequency 3", "Stress Amplitude 1", "Stress Amplitude 2", "Stress Amplitude 3" }, rows[0]);
            // One header row plus one row per direction of each M2 hot spot: 1 + 2 + 2 = 5.
            Assert.Equal(5, rows.Count);
            Assert.Equal(new[] { "45", "0.1", "0.2", "0.3", "1.5", "2.5", "3.5" }, rows[2]);
            // Rows 2 and 4 are each hot spot's direction-45 row; only the amplitudes differ.
            Assert.Equal(new[] { "45", "0.1", "0.2", "0.3", "8.5", "9.5", "10.5" }, rows[4]);
        }
    }

    [Fact]
    public void ExcelGraphWritesHeadingDataAndLineChartsPerHotSpot()
    {
        var sheet = new Excel.Worksheet();
        CreateStressTransferFunctionExcelGraph.Create(ref sheet, Map()["M1"]);

        Assert.Equal("M1", sheet.Name);
        Assert.Equal("Direction", sheet.Cells[1, 1].Value);
        Assert.Equal("Stress Amplitude 2", sheet.Cells[1, 5].Value);
        Assert.Equal(90.0, sheet.Cells[3, 1].Value);
        Assert.Equal(5.5, sheet.Cells[3, 5].Value);
        Assert.Equal(7.5, sheet.Cells[6, 5].Value);
        var charts = (Excel.ChartObjects)sheet.ChartObjects(Type.Missing);
        // One chart per hot spot, stacked 400 points apart.
        Assert.Equal(new[] { 80.0, 480.0 }, charts.Select(c => c.Top));
        var chart = charts[0].Chart;
        Assert.Equal("Hot-Spot Number = 1, Position = 2, Code = CHORD.", chart.ChartTitle.Text);
        Assert.Equal(new[] { "Wave direction = 0", "Wave direction = 90", "Wave direction = 180" },
            ((Excel.SeriesCollection)chart.SeriesCollection(Type.Missing)).Select(s => s.Name));
        Assert.Equal(4.8, ((Excel.SeriesCollection)chart.SeriesCollection(Type.Missing))[2].Values.Value);
        var category = (Excel.Axis)chart.Axes(Excel.XlAxisType.xlCategory, Excel.XlAxisGroup.xlPrimary);
        Assert.Equal("Frequencies", category.AxisTitle.Text);
        Assert.Equal(0.1, ((Excel.Range)category.CategoryNames).Value);
    }

    [Fact]
    public void ExcelGraphStacksEachDirectionGroupsChartWithItsOwnDirections()
    {
        var hotSpot = Map()["M1"][0];
        // Gives M1's first hot spot a second direction group, taken from M2, ahead of its own.
        hotSpot.DirectionAndTransferData.Insert(0, Map()["M2"][0].DirectionAndTransferData[0]);
        var sheet = new Excel.Worksheet();
        CreateStressTransferFunctionExcelGraph.Create(ref sheet, new List<MemberHotSpotData> { hotSpot });

        var charts = (Excel.ChartObjects)sheet.ChartObjects(Type.Missing);
        // Each group gets its own chart, and the second chart keeps only M1's directions.
        Assert.Equal(new[] { 80.0, 480.0 }, charts.Select(c => c.Top));
        Assert.Equal(new[] { "Wave direction = 0", "Wave direction = 90", "Wave direction = 180" },
            ((Excel.SeriesCollection)charts[1].Chart.SeriesCollection(Type.Missing)).Select(s => s.Name));
    }

    [Fact]
    public void ParserAppendsLaterRunsAndDropsStrayOrAmplitudeLessTables()
    {
        var map = Map();
        // FileShare.None succeeds only if the parser has closed the listing.
        using (File.Open(Listing, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
        Assert.Equal(new[] { 1, 3 }, map["M2"].Select(h => h.HotSpotNumber));
        Assert.Equal(new[] { 1, 2 }, map["M1"].Select(h => h.HotSpotNumber));
        var first = map["M2"][0];
        Assert.Equal((4, "BRACE"), (map["M2"][1].Position, map["M2"][1].Code));
        // The table before the first hot spot, with direction 90, is not kept.
        Assert.Equal(new[] { 0.0, 45.0 }, first.DirectionAndTransferData.Single().Select(d => d.Direction));
        Assert.Equal(new[] { 1.0, 2.0, 3.0 }, first.DirectionAndTransferData.Single()[0].StressAmplitudes);
        var skipped = map["M1"][0].DirectionAndTransferData.Single();
        // Only the table with amplitudes is kept at M1's first hot spot.
        Assert.Equal(new[] { 4.0, 5.0 }, skipped[0].StressAmplitudes);
    }

    [Fact]
    public void ANumberThatDoesNotParseStopsTheParseAndFreesTheListing()
    {
        var file = Path.GetTempFileName();
        // One data line is replaced by a number that does not parse.
        File.WriteAllLines(file, File.ReadAllLines(Listing).Select(l => l == "    0.20   5.00" ? "    0.20   5,0x" : l));
        Assert.Throws<FormatException>(() => Map(file));
        // The file must be released even though the parse threw.
        using (File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
    }

    [Fact]
    public void FormResourcesHoldThePictureAndTheIcon()
    {
        var assembly = typeof(Form1).Assembly;
        // The picture is embedded in the form's assembly under this resource name.
        using (var bitmap = new Bitmap(assembly.GetManifestResourceStream("GALDALOR.Sesam.Framework.TFV.Pictures.FrameworkTVF2.bmp")))
            Assert.Equal(new Size(640, 440), bitmap.Size);
        Assert.IsType<Icon>(new ComponentResourceManager(typeof(Form1)).GetObject("$this.Icon"));
    }
}
