// Working replacement for the SpreadsheetLight library (not served here), written on the Open XML SDK
// (DocumentFormat.OpenXml). It holds only what 002_GALDALORSesamFrameworkTFV and 004_Evbefen call: sheets kept
// in memory (added, renamed, selected), cell values, a data table import, scatter charts, and SaveAs, which
// writes a real .xlsx: numbers as numbers, text as inline strings, each chart as a DrawingML chart part.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using SpreadsheetLight.Charts;

namespace SpreadsheetLight
{
    public class SLDocument : IDisposable
    {
        public const string DefaultFirstSheetName = "Sheet1";

        private readonly List<SLSheet> sheets = new List<SLSheet>();
        private SLSheet current;

        public SLDocument()
        {
            current = new SLSheet(DefaultFirstSheetName);
            sheets.Add(current);
        }

        private SLSheet Find(string name) =>
            sheets.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>False, and nothing changes, when the old name is missing or the new one is taken.</summary>
        public bool RenameWorksheet(string oldName, string newName)
        {
            var sheet = Find(oldName);
            if (sheet == null || (Find(newName) != null && Find(newName) != sheet)) return false;
            sheet.Name = newName;
            return true;
        }

        /// <summary>Adds a sheet at the end and selects it; false when the name is taken.</summary>
        public bool AddWorksheet(string name)
        {
            if (Find(name) != null) return false;
            current = new SLSheet(name);
            sheets.Add(current);
            return true;
        }

        /// <summary>False, with the selection kept, when no sheet has that name.</summary>
        public bool SelectWorksheet(string name)
        {
            var sheet = Find(name);
            if (sheet == null) return false;
            current = sheet;
            return true;
        }

        public void SetCellValue(string cellReference, string value)
        {
            var (row, column) = SLSheet.Parse(cellReference);
            current.Set(row, column, value);
        }

        public void SetCellValue(int rowIndex, int columnIndex, double value) => current.Set(rowIndex, columnIndex, value);

        /// <summary>
        /// Writes the table at (row, column) of the selected sheet: the column names first when asked, then one row
        /// per data row. Values of numeric columns go in as numbers, all others as text; empty values stay empty.
        /// </summary>
        public void ImportDataTable(int rowIndex, int columnIndex, DataTable table, bool includeHeader)
        {
            int row = rowIndex;
            if (includeHeader)
            {
                for (int c = 0; c < table.Columns.Count; c++) current.Set(row, columnIndex + c, table.Columns[c].ColumnName);
                row++;
            }
            foreach (DataRow dataRow in table.Rows)
            {
                for (int c = 0; c < table.Columns.Count; c++)
                {
                    object value = dataRow[c];
                    if (value == null || value == DBNull.Value) continue;
                    var code = Type.GetTypeCode(table.Columns[c].DataType);
                    bool numeric = code >= TypeCode.SByte && code <= TypeCode.Decimal;
                    current.Set(row, columnIndex + c,
                        numeric ? (object)Convert.ToDouble(value, CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture));
                }
                row++;
            }
        }

        /// <summary>A chart over the cell block of the selected sheet; it is placed by InsertChart.</summary>
        public SLChart CreateChart(string topLeftCellReference, string bottomRightCellReference, SLCreateChartOptions options)
        {
            var (r1, c1) = SLSheet.Parse(topLeftCellReference);
            var (r2, c2) = SLSheet.Parse(bottomRightCellReference);
            return new SLChart(current, r1, c1, r2, c2, options);
        }

        public void InsertChart(SLChart chart) => current.Charts.Add(chart);

        public SLRstType CreateRstType() => new SLRstType();

        public SLFont CreateFont() => new SLFont();

        public void SaveAs(string fileName)
        {
            using (var document = SpreadsheetDocument.Create(fileName, SpreadsheetDocumentType.Workbook))
            {
                var workbookPart = document.AddWorkbookPart();
                var sheetList = new Sheets();
                uint sheetId = 1;
                foreach (var sheet in sheets)
                {
                    var worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                    var worksheet = new Worksheet(sheet.ToSheetData());
                    if (sheet.Charts.Count > 0)
                    {
                        var drawingsPart = worksheetPart.AddNewPart<DrawingsPart>();
                        worksheet.Append(new Drawing { Id = worksheetPart.GetIdOfPart(drawingsPart) });
                        SLChartWriter.Write(drawingsPart, sheet.Charts);
                    }
                    worksheetPart.Worksheet = worksheet;
                    sheetList.Append(new Sheet { Name = sheet.Name, SheetId = sheetId++, Id = workbookPart.GetIdOfPart(worksheetPart) });
                }
                workbookPart.Workbook = new Workbook(sheetList);
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>One sheet in memory: its name, its cells by row and column (1-based) and its charts.</summary>
    internal class SLSheet
    {
        internal SLSheet(string name) => Name = name;

        internal string Name { get; set; }
        internal SortedDictionary<int, SortedDictionary<int, object>> Rows { get; } = new SortedDictionary<int, SortedDictionary<int, object>>();
        internal List<SLChart> Charts { get; } = new List<SLChart>();

        internal void Set(int row, int column, object value)
        {
            if (!Rows.TryGetValue(row, out var cells)) Rows[row] = cells = new SortedDictionary<int, object>();
            cells[column] = value;
        }

        internal object Get(int row, int column) =>
            Rows.TryGetValue(row, out var cells) && cells.TryGetValue(column, out var value) ? value : null;

        /// <summary>"B12" gives (12, 2).</summary>
        internal static (int row, int column) Parse(string reference)
        {
            int i = 0, column = 0;
            for (; i < reference.Length && char.IsLetter(reference[i]); i++) column = column * 26 + char.ToUpperInvariant(reference[i]) - 'A' + 1;
            return (int.Parse(reference.Substring(i), CultureInfo.InvariantCulture), column);
        }

        internal static string ColumnName(int column)
        {
            string name = "";
            for (; column > 0; column = (column - 1) / 26) name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }

        /// <summary>An absolute reference to a block of this sheet, e.g. 'M1'!$B$2:$D$2.</summary>
        internal string Reference(int r1, int c1, int r2, int c2) =>
            "'" + Name.Replace("'", "''") + "'!$" + ColumnName(c1) + "$" + r1 + (r1 == r2 && c1 == c2 ? "" : ":$" + ColumnName(c2) + "$" + r2);

        internal SheetData ToSheetData()
        {
            var data = new SheetData();
            foreach (var row in Rows)
            {
                var xmlRow = new Row { RowIndex = (uint)row.Key };
                foreach (var cell in row.Value)
                {
                    var xmlCell = new Cell { CellReference = ColumnName(cell.Key) + row.Key };
                    if (cell.Value is double number)
                        xmlCell.CellValue = new CellValue(number);
                    else
                    {
                        xmlCell.DataType = CellValues.InlineString;
                        xmlCell.InlineString = new InlineString(new Text((string)cell.Value) { Space = SpaceProcessingModeValues.Preserve });
                    }
                    xmlRow.Append(xmlCell);
                }
                data.Append(xmlRow);
            }
            return data;
        }
    }

    /// <summary>Rich text: runs of text, each with its font.</summary>
    public class SLRstType
    {
        internal List<(string text, SLFont font)> Runs { get; } = new List<(string, SLFont)>();

        public void AppendText(string text, SLFont font) => Runs.Add((text, font));
    }

    public class SLFont
    {
        internal string Name { get; private set; }
        internal double Size { get; private set; }

        public void SetFont(string fontName, double fontSize)
        {
            Name = fontName;
            Size = fontSize;
        }
    }
}
