/*
 * Builds a charted workbook with SpreadsheetLight, with one worksheet per member id in sorted key
 * order, and saves it under the given name. Failures are logged to Trace and reported as false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using SpreadsheetLight;

namespace GALDALOR.Sesam.Framework.TFV
{
    public class CreateSpreadSheetLight
    {
        public bool BuildTheExcelWorkBook(string excelFileName, ref SortedDictionary<string, List<MemberHotSpotData>> stfd)
        {
            try
            {
                using (var sl = new SLDocument())
                {
                    CreateTheWorkBook(sl, ref stfd);
                    sl.SaveAs(excelFileName);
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

        private void CreateTheWorkBook(SLDocument sl, ref SortedDictionary<string, List<MemberHotSpotData>> stfd)
        {
            // A new SLDocument already holds one default sheet, so the first member renames it and
            // later members add new sheets. Each sheet is selected before writing, because
            // SpreadsheetLight writes to the selected sheet. Reselecting the first sheet at the
            // end makes it the active sheet in the saved file. With an empty map, the default
            // sheet is saved unchanged.
            bool isFirst = true;
            string firstSheetName = SLDocument.DefaultFirstSheetName;
            foreach (var dataForMember in stfd)
            {
                string memberId = dataForMember.Key;
                if (isFirst)
                {
                    sl.RenameWorksheet(SLDocument.DefaultFirstSheetName, memberId);
                    firstSheetName = memberId;
                    isFirst = false;
                }
                else
                {
                    sl.AddWorksheet(memberId);
                }
                sl.SelectWorksheet(memberId);
                var worksheet = new CreateSpreadSheetLightChart();
                worksheet.CreateAnExcelWorksheet(sl, dataForMember.Value);
                
            }
            sl.SelectWorksheet(firstSheetName);

        }
    }
}
