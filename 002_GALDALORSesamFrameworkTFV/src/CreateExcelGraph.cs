/*
 * Starts Excel through COM automation from a class id and opens a new blank workbook.
 * SaveExcelWorkBook saves it as an .xlsx file with exclusive access, closes it and quits Excel.
 * OpenExcelWorkBook must run first, because Save uses the application and workbook fields it sets.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

using Microsoft.Office.Interop.Excel;

namespace GALDALOR.Sesam.Framework.TFV
{
    public class CreateExcelGraph
    {
        private Application excelApp;
        private Workbook excelWorkBook;

        public void OpenExcelWorkBook()
        {
            var type = Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046"));
            excelApp = (Application)Activator.CreateInstance(type);
            excelWorkBook = excelApp.Workbooks.Add(Type.Missing);
        }

        public void SaveExcelWorkBook(string excelFileName)
        {
            excelWorkBook.SaveAs(excelFileName, XlFileFormat.xlOpenXMLWorkbook, Type.Missing, Type.Missing, Type.Missing,
                          Type.Missing, XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing,
                          Type.Missing, Type.Missing);
            excelWorkBook.Close(true, Type.Missing, Type.Missing);
            excelApp.Quit();
        }
    }
}
