// Working replacement for SpreadsheetLight's charts (the library is not served here), written on the Open XML SDK.
// Only the scatter chart that 002_GALDALORSesamFrameworkTFV makes: each row of the chart's cell block below the first
// is a series named by its first cell, with the first row's values as x; title, axis titles, legend position, and
// a two-cell anchor in row and column units (fractions go into the anchor's offsets).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using A = DocumentFormat.OpenXml.Drawing;
using C = DocumentFormat.OpenXml.Drawing.Charts;
using Xdr = DocumentFormat.OpenXml.Drawing.Spreadsheet;

namespace SpreadsheetLight.Charts
{
    /// <summary>
    /// Collects a scatter chart's settings in SLChart and turns them into Open XML when
    /// SLChartWriter.Write runs at save time. Write gives each chart its own chart part and a
    /// two-cell anchor whose corners split the stored positions into whole cells plus offsets
    /// scaled by fixed column and row sizes. The series values are read from the sheet at that
    /// point and stored both as sheet references and as cached numbers; any cell that does not hold
    /// a double is left out of the cache. Both axes are value axes with ids 1 and 2, each naming
    /// the other as its crossing axis.
    /// </summary>
    public enum SLScatterChartType
    {
        ScatterWithSmoothLinesAndMarkers
    }

    public class SLCreateChartOptions
    {
        /// <summary>Only rows as series are written (the one way the callers use).</summary>
        public bool RowsAsDataSeries { get; set; }
    }

    public class SLTitle
    {
        internal SLRstType Rich { get; private set; }

        public string Text { get; set; }

        public void SetTitle(SLRstType text) => Rich = text;
    }

    public class SLAxis
    {
        public bool ShowTitle { get; set; }
        public SLTitle Title { get; } = new SLTitle();
    }

    public class SLLegend
    {
        public C.LegendPositionValues LegendPosition { get; set; } = C.LegendPositionValues.Right;
    }

    public class SLChart
    {
        /// <summary>
        /// The options argument is ignored here, and the writer turns each row into a series,
        /// whereas SpreadsheetLight reads RowsAsDataSeries to choose between rows and columns.
        /// </summary>
        internal SLChart(SLSheet sheet, int r1, int c1, int r2, int c2, SLCreateChartOptions options)
        {
            Sheet = sheet;
            Block = (r1, c1, r2, c2);
        }

        internal SLSheet Sheet { get; }
        internal (int r1, int c1, int r2, int c2) Block { get; }
        internal double Top, Left, Bottom, Right;
        internal bool TitleShown, TitleOverlay;

        public SLTitle Title { get; } = new SLTitle();
        public SLAxis PrimaryTextAxis { get; } = new SLAxis();
        public SLAxis PrimaryValueAxis { get; } = new SLAxis();
        public SLLegend Legend { get; } = new SLLegend();

        /// <summary>The one type there is: smooth lines with markers.</summary>
        public void SetChartType(SLScatterChartType chartType)
        {
        }

        /// <summary>Corners in row and column units from the sheet's top left (0 is the first row or column).</summary>
        public void SetChartPosition(double top, double left, double bottom, double right)
        {
            Top = top;
            Left = left;
            Bottom = bottom;
            Right = right;
        }

        /// <summary>Shows the title; the flag says whether it lies over the plot area.</summary>
        public void ShowChartTitle(bool overlay)
        {
            TitleShown = true;
            TitleOverlay = overlay;
        }
    }

    /// <summary>Writes a sheet's charts: one chart part each, anchored in the sheet's drawing part.</summary>
    internal static class SLChartWriter
    {
        private const long ColumnEmu = 609600, RowEmu = 190500; // a default column (64 px) and row (15 pt)

        internal static void Write(DrawingsPart drawingsPart, List<SLChart> charts)
        {
            var drawing = new Xdr.WorksheetDrawing();
            uint id = 1;
            foreach (var chart in charts)
            {
                var chartPart = drawingsPart.AddNewPart<ChartPart>();
                chartPart.ChartSpace = ChartSpace(chart);
                drawing.Append(new Xdr.TwoCellAnchor(
                    Marker(new Xdr.FromMarker(), chart.Left, chart.Top),
                    Marker(new Xdr.ToMarker(), chart.Right, chart.Bottom),
                    new Xdr.GraphicFrame(
                        new Xdr.NonVisualGraphicFrameProperties(
                            new Xdr.NonVisualDrawingProperties { Id = ++id, Name = "Chart " + (id - 1) },
                            new Xdr.NonVisualGraphicFrameDrawingProperties()),
                        new Xdr.Transform(new A.Offset { X = 0, Y = 0 }, new A.Extents { Cx = 0, Cy = 0 }),
                        new A.Graphic(new A.GraphicData(new C.ChartReference { Id = drawingsPart.GetIdOfPart(chartPart) })
                            { Uri = "http://schemas.openxmlformats.org/drawingml/2006/chart" }))
                        { Macro = "" },
                    new Xdr.ClientData()));
            }
            drawingsPart.WorksheetDrawing = drawing;
        }

        private static T Marker<T>(T marker, double column, double row) where T : DocumentFormat.OpenXml.OpenXmlCompositeElement
        {
            int c = (int)Math.Floor(column), r = (int)Math.Floor(row);
            marker.Append(new Xdr.ColumnId(Text(c)), new Xdr.ColumnOffset(Text((long)((column - c) * ColumnEmu))),
                new Xdr.RowId(Text(r)), new Xdr.RowOffset(Text((long)((row - r) * RowEmu))));
            return marker;
        }

        private static string Text(long value) => value.ToString(CultureInfo.InvariantCulture);

        private static C.ChartSpace ChartSpace(SLChart chart)
        {
            var (r1, c1, r2, c2) = chart.Block;
            var sheet = chart.Sheet;
            var scatter = new C.ScatterChart(new C.ScatterStyle { Val = C.ScatterStyleValues.SmoothMarker }, new C.VaryColors { Val = false });
            var xs = Enumerable.Range(c1 + 1, c2 - c1).Select(c => sheet.Get(r1, c)).ToList();
            for (int r = r1 + 1; r <= r2; r++)
            {
                uint index = (uint)(r - r1 - 1);
                var ys = Enumerable.Range(c1 + 1, c2 - c1).Select(c => sheet.Get(r, c)).ToList();
                var name = Convert.ToString(sheet.Get(r, c1), CultureInfo.InvariantCulture) ?? "";
                scatter.Append(new C.ScatterChartSeries(
                    new C.Index { Val = index }, new C.Order { Val = index },
                    new C.SeriesText(new C.StringReference(new C.Formula(sheet.Reference(r, c1, r, c1)),
                        new C.StringCache(new C.PointCount { Val = 1 }, new C.StringPoint(new C.NumericValue(name)) { Index = 0 }))),
                    Line(index), new C.Marker(new C.Symbol { Val = C.MarkerStyleValues.Auto }, Line(index)),
                    new C.XValues(Numbers(sheet.Reference(r1, c1 + 1, r1, c2), xs)),
                    new C.YValues(Numbers(sheet.Reference(r, c1 + 1, r, c2), ys)),
                    new C.Smooth { Val = true }));
            }
            scatter.Append(new C.AxisId { Val = 1 }, new C.AxisId { Val = 2 });

            var content = new C.Chart();
            if (chart.TitleShown || chart.Title.Rich != null)
                content.Append(Title(chart.Title, chart.TitleOverlay));
            content.Append(new C.AutoTitleDeleted { Val = false },
                new C.PlotArea(new C.Layout(), scatter,
                    Axis(1, 2, C.AxisPositionValues.Bottom, chart.PrimaryTextAxis),
                    Axis(2, 1, C.AxisPositionValues.Left, chart.PrimaryValueAxis)),
                new C.Legend(new C.LegendPosition { Val = chart.Legend.LegendPosition }, new C.Overlay { Val = false }),
                new C.PlotVisibleOnly { Val = true });
            return new C.ChartSpace(content);
        }

        private static readonly string[] Colours = { "4472C4", "ED7D31", "A5A5A5", "FFC000", "5B9BD5", "70AD47" };

        /// <summary>A series' colour (lines and markers), taken in turn from a six-colour palette.</summary>
        private static C.ChartShapeProperties Line(uint index)
        {
            string colour = Colours[index % Colours.Length];
            return new C.ChartShapeProperties(new A.SolidFill(new A.RgbColorModelHex { Val = colour }),
                new A.Outline(new A.SolidFill(new A.RgbColorModelHex { Val = colour })) { Width = 19050 });
        }

        private static C.NumberReference Numbers(string reference, List<object> values)
        {
            var cache = new C.NumberingCache(new C.FormatCode("General"), new C.PointCount { Val = (uint)values.Count });
            for (int i = 0; i < values.Count; i++)
                if (values[i] is double d)
                    cache.Append(new C.NumericPoint(new C.NumericValue(d.ToString("R", CultureInfo.InvariantCulture))) { Index = (uint)i });
            return new C.NumberReference(new C.Formula(reference), cache);
        }

        private static C.ValueAxis Axis(uint id, uint crossing, C.AxisPositionValues position, SLAxis axis)
        {
            var element = new C.ValueAxis(new C.AxisId { Val = id },
                new C.Scaling(new C.Orientation { Val = C.OrientationValues.MinMax }),
                new C.Delete { Val = false }, new C.AxisPosition { Val = position });
            if (axis.ShowTitle) element.Append(Title(axis.Title, false));
            element.Append(new C.NumberingFormat { FormatCode = "General", SourceLinked = true },
                new C.TickLabelPosition { Val = C.TickLabelPositionValues.NextTo },
                new C.CrossingAxis { Val = crossing }, new C.Crosses { Val = C.CrossesValues.AutoZero },
                new C.CrossBetween { Val = C.CrossBetweenValues.MidpointCategory });
            return element;
        }

        /// <summary>The rich text's runs with their fonts (size in points), or else the plain text.</summary>
        private static C.Title Title(SLTitle title, bool overlay)
        {
            var paragraph = new A.Paragraph();
            foreach (var (text, font) in title.Rich?.Runs ?? new List<(string, SLFont)> { (title.Text ?? "", null) })
            {
                var properties = new A.RunProperties { Language = "en-US" };
                if (font?.Size > 0) properties.FontSize = (int)Math.Round(font.Size * 100);
                if (font?.Name != null) properties.Append(new A.LatinFont { Typeface = font.Name });
                paragraph.Append(new A.Run(properties, new A.Text(text)));
            }
            return new C.Title(new C.ChartText(new C.RichText(new A.BodyProperties(), new A.ListStyle(), paragraph)),
                new C.Overlay { Val = overlay });
        }
    }
}
