/*
 * Writes the member map to a plain .xlsx with the Open XML SDK, streaming cells through
 * OpenXmlWriter. BuildTheExcelWorkBook creates the package, and CreateTheWorkBook adds the
 * workbook and styles parts. It then adds one worksheet per map key, in the sorted key order. Each
 * sheet gets at most one header row, sized from its first hot spot, followed by one numeric row
 * per direction of every hot spot: direction, then frequencies, then stress amplitudes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace GALDALOR.Sesam.Framework.TFV
{
    public class CreateExcelBook
    {
        /// <summary>
        /// Returns false instead of throwing when any step fails, including creating the file; the
        /// exception message goes only to Trace. Disposing the document at the end of the using
        /// block writes the package out.
        /// </summary>
        public bool BuildTheExcelWorkBook(string excelFileName, ref SortedDictionary<string, List<MemberHotSpotData>> stfd)
        {
            try
            {
                using (var document = SpreadsheetDocument.Create(excelFileName, SpreadsheetDocumentType.Workbook))
                {
                    CreateTheWorkBook(document, ref stfd);
                }
                Trace.WriteLine("Successfully created: " + excelFileName);
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Failed, exception thrown: " + ex.Message);
                return false;
            }
        }

        private static void AppendNumericCell(string cellReference, string cellStringValue, ref OpenXmlWriter writer)
        {
            // The value text is stored exactly as given. Callers format numbers with the invariant
            // culture so that a dot is always the decimal separator.
            var cell = new Cell { CellValue = new CellValue(cellStringValue), CellReference = cellReference, DataType = CellValues.Number };
            writer.WriteElement(cell);
        }

        private static void AppendTextCell(string cellReference, string cellStringValue, ref OpenXmlWriter writer)
        {
            var cell = new Cell { CellValue = new CellValue(cellStringValue), CellReference = cellReference, DataType = CellValues.String };
            writer.WriteElement(cell);
        }

        private static void WriteTheHeader(int numberOfColumns, ref OpenXmlWriter writer)
        {
            List<string> dataSeriesHeader = BasicHelpers.GetHeaderNames(numberOfColumns);
            for (int index = 0; index < dataSeriesHeader.Count; index++)
            {
                AppendTextCell(BasicHelpers.GetExcelColumnName(index) + "1", dataSeriesHeader[index], ref writer);
            }
        }

        private static void WriteTheNumericRows(string rowIndex, DirectionAndTransfer directionAndTransfer, ref OpenXmlWriter writer)
        {
            // Columns follow GetHeaderNames. With three frequencies, column A holds the direction,
            // B to D the frequencies and E to G the stress amplitudes.
            int columnIndex = 0;
           AppendNumericCell(BasicHelpers.GetExcelColumnName(columnIndex++) + rowIndex, directionAndTransfer.Direction.ToString(CultureInfo.InvariantCulture), ref writer);
            foreach (double frequency in directionAndTransfer.Frequencies)
            {
                AppendNumericCell(BasicHelpers.GetExcelColumnName(columnIndex++) + rowIndex, frequency.ToString(CultureInfo.InvariantCulture), ref writer);
            }

            foreach (double stressAmplitude in directionAndTransfer.StressAmplitudes)
            {
                AppendNumericCell(BasicHelpers.GetExcelColumnName(columnIndex++) + rowIndex, stressAmplitude.ToString(CultureInfo.InvariantCulture), ref writer);
            }

        }
        private void CreateAnExcelWorksheet(WorksheetPart newWorksheetPart,
                                    IEnumerable<MemberHotSpotData> memberHotSpotData)
        {
            if (newWorksheetPart == null)
            {
                throw new ArgumentNullException("newWorksheetPart");
            }


            // Every WriteStartElement needs a matching WriteEndElement before Close, or the
            // worksheet XML is left unbalanced.
            OpenXmlWriter writer = OpenXmlWriter.Create(newWorksheetPart, Encoding.ASCII);

            writer.WriteStartElement(new Worksheet());
            writer.WriteStartElement(new SheetData());
            // Holds the last row number written. It is incremented before use, so the first row
            // written is row 1.
            uint rowIndex = 0;
            // This flag is true only before the first hot spot, so the header is taken from the
            // first data set alone and written at most once per sheet. When that data set has no
            // columns, no header is written and the data starts in row 1.
            bool headerWritten = true;
            foreach (var dataSet in memberHotSpotData)
            {
                if (headerWritten)
                {
                    // Write the header
                    int numberOfColumns = BasicHelpers.GetNumberOfColumns(dataSet);
                    if (numberOfColumns > 0)
                    {
                        // Only add if there is some data to show...
                        writer.WriteStartElement(new Row { RowIndex = ++rowIndex });
                        WriteTheHeader(numberOfColumns, ref writer);
                        writer.WriteEndElement();
                    }
                    headerWritten = false;
                }



                // Flattens the nested lists of direction entries into one sequence, with each
                // entry becoming its own row.
                var values = from listOfDirection in dataSet.DirectionAndTransferData
                             from directionAndTransfer in listOfDirection
                             select directionAndTransfer;

                foreach (var directionAndTransfer in values)
                {
                    writer.WriteStartElement(new Row { RowIndex = ++rowIndex });
                    WriteTheNumericRows(rowIndex.ToString(CultureInfo.InvariantCulture), directionAndTransfer, ref writer);
                    writer.WriteEndElement();
                }

            }

            // Closes SheetData and then Worksheet, the reverse of the order they were opened.
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.Close();
        }

        private void CreateTheWorkBook(SpreadsheetDocument document,
                                       ref SortedDictionary<string, List<MemberHotSpotData>> stfd)
        {
            // The workbook part, its BookViews and an empty stylesheet are created first, because
            // CreateTheWorkSheets appends its Sheets list to this workbook.
            document.AddWorkbookPart();
            document.WorkbookPart.Workbook = new Workbook();
            document.WorkbookPart.Workbook.Append(new BookViews(new WorkbookView()));
            var workbookStylesPart = document.WorkbookPart.AddNewPart<WorkbookStylesPart>("rIdStyles");
            workbookStylesPart.Stylesheet = new Stylesheet();

            CreateTheWorkSheets(document, ref stfd);
        }

        private void CreateTheWorkSheets(SpreadsheetDocument document,
                                         ref SortedDictionary<string, List<MemberHotSpotData>> stfd)
        {
            // Each Sheet entry links to its worksheet part by relationship id, takes a SheetId
            // counting up from 1, and is named after the member id key.
            Sheets sheets = document.WorkbookPart.Workbook.AppendChild(new Sheets());
            uint sheetNumber = 1;
            foreach (KeyValuePair<string, List<MemberHotSpotData>> dataForMember in stfd)
            {
                string memberId = dataForMember.Key;
                var newWorksheetPart = document.WorkbookPart.AddNewPart<WorksheetPart>();
                var sheet = new Sheet { Id = document.WorkbookPart.GetIdOfPart(newWorksheetPart), SheetId = sheetNumber, Name = memberId };
                sheets.Append(sheet);
                CreateAnExcelWorksheet(newWorksheetPart, dataForMember.Value);
                ++sheetNumber;
            }

            document.WorkbookPart.Workbook.Save();
        }
    }
}
