/*
 * Builds a PDF report with QuestPDF from one section of sensor data, one pair of uptime and
 * downtime figures, and text and image settings read from configuration. Compose sets up the page
 * and hands the header, content and footer areas to the private compose methods; ComposeContent
 * then stacks the title, the pie chart, the table and the footer text in that order. Configuration
 * is loaded once, in the constructor, so every compose call reads the same Settings object. The
 * constructor arguments are only stored, and they are not read until Compose runs.
 */
using System;
using System.Collections.Generic;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using QuestPDF.Drawing;
using SkiaSharp;
using LiveChartsCore.SkiaSharpView;
using LiveChartsCore;
using LiveChartsCore.SkiaSharpView.Painting;
using LiveChartsCore.SkiaSharpView.SKCharts;
using PrtgAPI;

namespace Evbefen
{
    /// <summary>
    /// Implements IDocument, so QuestPDF calls GetMetadata and Compose when the document is
    /// generated.
    /// </summary>
    public class ReportLayout : IDocument
    {
        public DataSection Model { get; }
        public Graphic GraphicValues { get; }
        public ConfigSettings Settings { get; }
        public string GroupParent { get; }
        public string SensorType { get; }
        private SystemConf systemConf = new SystemConf();
        public ReportLayout(DataSection data, Graphic graphic, string groupParent, string sensorType)
        {
            Model = data;
            GraphicValues = graphic;
            // Settings are read here rather than inside the compose methods, so a report built
            // once keeps these values even if the configuration changes later.
            Settings = systemConf.GetConfigSettings();
            GroupParent = groupParent;
            SensorType = sensorType;
        }

        /// <summary>
        /// A single page template is declared, and content that is too long continues onto further
        /// pages with the same margin, header and footer.
        /// </summary>
        public void Compose(IDocumentContainer container)
        {
            container
            .Page(page =>
            {
                page.Margin(50);
                page.Header().Element(ComposeHeader);
                page.Content().Element(ComposeContent);
                // The footer shows the current page and the page count, for example "2 / 3" on the
                // second of three pages.
                page.Footer().AlignCenter().Text(x =>
                {
                    x.CurrentPageNumber();
                    x.Span(" / ");
                    x.TotalPages();
                });
            });
        }
        void ComposeHeader(IContainer container)
        {
            var titleStyle = TextStyle.Default.FontSize(20).SemiBold().FontColor("#000000");
            container.Row(row =>
            {
                row.RelativeItem(1).Column(column =>
                {
                    // A null title or header is shown as an empty string, so a missing setting
                    // leaves a blank line instead of failing the text call.
                    column.Item().Text(Settings.ReportTitle ?? "").Style(titleStyle);
                    column.Item().Text(text =>
                    {
                        text.Span(Settings.ReportHeader ?? "");
                    });
                });
                // The image sits in a fixed 100 by 100 box on the right and is scaled to fit
                // inside that area.
                row.ConstantItem(100).Height(100).Image(Settings.RouteImage, ImageScaling.FitArea);
            });
        }
        void composeTitle(IContainer container)
        {
            var titleStyle = TextStyle.Default.FontSize(20).SemiBold().FontColor("#000000");
            // Two columns with equal relative weight split the width in half, with the group on
            // the left and the sensor type on the right.
            container.Row(row =>
            {
                row.RelativeItem(1).Column(column =>
                {
                    column.Item().AlignCenter().Text("SLA Report for Group: " + GroupParent).Style(titleStyle);
                });
                row.RelativeItem(1).Column(column =>
                {
                    column.Item().AlignCenter().Text("Sensor Type: " + SensorType).Style(titleStyle);
                });
            });
        }
        void ComposeContent(IContainer container)
        {
            var titleStyle = TextStyle.Default.FontSize(16).SemiBold().FontColor("#000000");
            container
                .PaddingVertical(40)
                .Column(column =>
                {
                    column.Item().Element(composeTitle);
                    // Empty text items act as blank spacer lines between the blocks.
                    column.Item().Text("");
                    column.Item().Element(ComposeGraph);
                    column.Item().Text("");
                    column.Item().PaddingBottom(10).Text("Uptime/Downtime Table").Style(titleStyle);

                    column.Item().Element(ComposeTable);
                    column.Item().Text("");
                    column.Item().AlignCenter().Element(ComposeFooter);
                });
        }
        void ComposeTable(IContainer container)
        {
            container.Table(table =>
            {
                // Define the columns of the table
                table.ColumnsDefinition(columns =>
                {
                    // The first column is a fixed 9 points wide for the row number, and the other
                    // eight columns share the remaining width equally. The header and each row add
                    // exactly nine cells, matching these nine columns.
                    columns.ConstantColumn(9);
                    columns.RelativeColumn(1);
                    columns.RelativeColumn(1);
                    columns.RelativeColumn(1);
                    columns.RelativeColumn(1);
                    columns.RelativeColumn(1);
                    columns.RelativeColumn(1);
                    columns.RelativeColumn(1);
                    columns.RelativeColumn(1);
                });

                // Define the table header
                table.Header(header =>
                {
                    header.Cell().Element(HeaderCellStyle).Text("#").FontSize(11);
                    header.Cell().Element(HeaderCellStyle).AlignRight().Text("ID").FontSize(11);
                    header.Cell().Element(HeaderCellStyle).AlignRight().Text("Group").FontSize(11);
                    header.Cell().Element(HeaderCellStyle).AlignRight().Text("Device").FontSize(11);
                    header.Cell().Element(HeaderCellStyle).AlignRight().Text("Sensor").FontSize(11);
                    header.Cell().Element(HeaderCellStyle).AlignRight().Text("Uptime").FontSize(11);
                    header.Cell().Element(HeaderCellStyle).AlignRight().Text("Downtime").FontSize(11);
                    header.Cell().Element(HeaderCellStyle).AlignRight().Text("Falls").FontSize(11);
                    header.Cell().Element(HeaderCellStyle).AlignRight().Text("Coverage").FontSize(11);
                });
                // Render the rows based on the data defined in the model
                foreach (var item in Model.list)
                {
                    // IndexOf searches from the start of the list, so the number shown is the
                    // position of the first entry equal to item, plus one. For example, the third
                    // item gets 3 when no earlier entry is equal to it.
                    table.Cell().Element(BodyCellStyle).Text((Model.list.IndexOf(item) + 1)).FontSize(10);
                    table.Cell().Element(BodyCellStyle).AlignRight().Text(item.SensorId).FontSize(10);
                    table.Cell().Element(BodyCellStyle).AlignRight().Text(item.GroupParent).FontSize(10);
                    table.Cell().Element(BodyCellStyle).AlignRight().Text(item.DeviceParent).FontSize(10);
                    table.Cell().Element(BodyCellStyle).AlignRight().Text(item.Name).FontSize(10);
                    table.Cell().Element(BodyCellStyle).AlignRight().Text($"{item.UT}%").FontSize(10);
                    table.Cell().Element(BodyCellStyle).AlignRight().Text($"{item.DT}%").FontSize(10);
                    table.Cell().Element(BodyCellStyle).AlignRight().Text($"{item.Downfall}").FontSize(10);
                    table.Cell().Element(BodyCellStyle).AlignRight().Text($"{item.Coverage}%").FontSize(10);
                }
            });
        }
        void ComposeGraph(IContainer container){

            container.Column(graph =>
            {
                var titleStyle = TextStyle.Default.FontSize(20).SemiBold().FontColor("#000000");
                graph.Item().PaddingBottom(10).Text("General Uptime/Downtime Graphic").Style(titleStyle);
                // The bordered box is 200 high, and 10 of that is top padding, which leaves 190
                // for a chart drawn at a fixed 180 high. The 100 left padding moves the chart
                // right, and its width does not follow the canvas size.
                graph.Item().Border(1).ExtendHorizontal().Height(200).PaddingLeft(100).PaddingTop(10).Canvas((canvas, size) =>
                {
        
                    // Each series holds one value, so each becomes one slice sized by its share of
                    // the total. With downtime 2.5 and uptime 97.5, the slices are labelled
                    // "2.50%" and "97.50%", using N2 in the current culture.
                    var chart = new SKPieChart
                    {
                        Width = 320,
                        Height = 180,
                        Series = new ISeries[]
                        {
                            new PieSeries<double>
                            {
                                Values = new List<double> { GraphicValues.downtime},
                                Name = "Downtime",
                                DataLabelsPaint = new SolidColorPaint(SKColor.Parse("#000000")),
                                DataLabelsSize = 14,
                                DataLabelsFormatter = point => point.Coordinate.PrimaryValue.ToString("N2")+"%",
                                Fill = new SolidColorPaint(SKColor.Parse("#e30613"))
                            },
                           new PieSeries<double>
                            {
                                Values = new List<double> { GraphicValues.uptime },
                                Name = "Uptime",
                                DataLabelsPaint = new SolidColorPaint(SKColor.Parse("#000000")),
                                DataLabelsSize = 14,
                                DataLabelsFormatter = point => point.Coordinate.PrimaryValue.ToString("N2")+"%",
                                Fill = new SolidColorPaint(SKColor.Parse("#b8c419"))
                            }
                        },
                        LegendPosition =  LiveChartsCore.Measure.LegendPosition.Right
                    };

                    chart.SaveImage(canvas);
                    // The returned image is not used and is released when this block ends; the
                    // drawing that appears in the PDF is the one made on the previous line.
                    using var image = chart.GetImage();

                });
            });
        }
    
        /// <summary>
        /// A null footer setting renders as empty text.
        /// </summary>
        void ComposeFooter(IContainer container)
        {
            var textStyle = TextStyle.Default.FontSize(12).FontColor("#000000");

            container.Row(row =>
            {
                row.RelativeItem(1).Column(column =>
                {
                    column.Item().AlignCenter().Text(Settings.ReportFooter ?? "").Style(textStyle);
                });
            });
        }
        /// <summary>
        /// No title, author or other metadata is set, so the library defaults apply.
        /// </summary>
        public DocumentMetadata GetMetadata()
        {
            return DocumentMetadata.Default;
        }
        /// <summary>
        /// This helper is static and takes the cell container, so it can be passed straight to
        /// Element. It makes header text semibold and draws a black rule under each header cell.
        /// </summary>
        internal static IContainer HeaderCellStyle(IContainer container)
        {
            return container.DefaultTextStyle(x => x.SemiBold()).PaddingVertical(2).BorderBottom(1f).BorderColor("#000000");
        }
        /// <summary>
        /// Body cells get a light grey rule and the same vertical padding as header cells, which
        /// keeps the rows aligned with the header.
        /// </summary>
        internal static IContainer BodyCellStyle(IContainer container)
        {
            return container.BorderBottom(1).BorderColor("#e0e0e0").PaddingVertical(2);
        }
    }

}
