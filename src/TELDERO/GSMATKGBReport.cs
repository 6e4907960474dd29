/*
 * Writes the GSMATKGB query table into an Excel workbook through the shared exAgent. The
 * dictionary constructor records the company and fixes the output column order in columns.
 * WriteExcelReport opens a template, creates a sheet named from the current date and time, and
 * fills rows through FillInExcelData. It then hands over to the base WriteExcelReport.
 */
using System;
using System.Collections;
using System.Data;

using Microsoft.Win32;
using System.Data.OracleClient;
using Microsoft.Office.Interop.Excel;


namespace WPFExcelReport
{
    public class GSMATKGBReport : BaseReport
    {
        /// <summary>
        /// Replaced by the Company parameter in the dictionary constructor and later passed to the
        /// Excel agent.
        /// </summary>
        private string strCompany = "BL";
        private string strExcelFile = "";
        private string sheetName = "";
        private string Standard = "GSMATKGB";
        private string filePath = @"C:\intex.w\Report\BL\BLStandard.xls";
       
        public GSMATKGBReport()
            : base()
        {
 
        }

        public GSMATKGBReport(System.Collections.Generic.Dictionary<string, object> dicParamater)
            : base(dicParamater)
        {
            strCompany = dicParamater["Company"].ToString().Trim();
            strExcelFile = dicParamater["ExcelFile"].ToString().Trim();
            // The ExcelFile key must still exist because it is read just above; this assignment
            // replaces its value, and WriteExcelReport replaces it again.
            strExcelFile = @"BL\BLStandard.xls";


            // This order is the left-to-right column order of the sheet, and each name must match
            // a column alias of the query, or dw[colname] throws.
            columns.Add("GLLO");
            columns.Add("GLLB");
            columns.Add("GLLP");
            columns.Add("SPINLOT");
            columns.Add("DYELOT");
            columns.Add("LOT");
            columns.Add("BOXNO");
            columns.Add("WEI");
            columns.Add("NETWEI");
            columns.Add("GROSSWEI");
            columns.Add("ARTICLE");
            columns.Add("VAR");
            columns.Add("DESCRIPTION");
            columns.Add("COLOR");
            columns.Add("COLORDES");
            columns.Add("UNIT");
            columns.Add("REALCOUNT");
            columns.Add("PORT1");
            columns.Add("COMPOSITION1");
            columns.Add("PORT2");
            columns.Add("COMPOSITION2");
            columns.Add("PORT3");
            columns.Add("COMPOSITION3");

        }
        
        /// <summary>
        /// xStart is the first row and yStart the first column; two result rows with the 23 names
        /// above fill rows 2 to 3, columns 1 to 23. A missing GSMATKGB table makes dtResult null,
        /// and the error is logged.
        /// </summary>
        public void FillInExcelData(System.Collections.ArrayList columns, DataSet setSource, int xStart = 2, int yStart = 1)
        {
            try
            {
                int lRow = xStart;
                int lColumn = yStart;
                System.Data.DataTable dtResult;
                dtResult = setSource.Tables["GSMATKGB"];
                foreach (DataRow dw in dtResult.Rows)
                {
                    lColumn = yStart;
                    foreach (string colname in columns)
                    {
                        exAgent.SetCellValue(lRow, lColumn, dw[colname].ToString());
                        lColumn++;
                    }
                    lRow++;
                }

            }
            catch (Exception ex)
            { ReflectionStudio.Core.Events.Tracer.Error(ex.StackTrace, ex); }
        }

        private void HideNullRows()
        {
            try
            {
                int counter = 0;
                int sSheet = 1;
                int eSheet = 1;
                object aCompanyProperty = exAgent.GetCellValue(1, 1);
                int lRowStart = 5;
                int lRowEnd = 26;
                int lColumnStart = 6;
                int lColumnEnd = 7;

                for (int l = lRowStart; l <= lRowEnd; l++)
                {
                    aCompanyProperty = exAgent.GetRangeValue(l, l, lColumnStart, lColumnEnd).Trim();
                    if (aCompanyProperty.ToString() != "0")
                    {
                        counter++;
                        exAgent.HideRows(l, lColumnStart, l, lColumnEnd);
                    }
                }
            }
            catch (Exception ex)
            { ReflectionStudio.Core.Events.Tracer.Error(ex.StackTrace, ex); }
        }

        public override void WriteExcelReport(string fileType)
        {
            string desFullName = "";
            string Nsheet = "";
            string NewSheet = "GSMATKGB";
            // The template name set here, not the one from the constructor, decides which workbook
            // is opened.
            strExcelFile = @"BL\BLInventory.xls";
            string filePath = @"C:\intex.w\Report\" + strExcelFile;
            exAgent.Open(filePath);
            exAgent.Company = strCompany;
            exAgent.strExcelFile = strExcelFile;
            string DateStamp;
            // Year, month and day are joined without padding, so month 1 day 12 and month 11 day 2
            // give the same suffix.
            DateStamp = System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString() + System.DateTime.Now.Day.ToString();
            desFullName = "Warehouse" + @"\按成份查询纱线库存" + DateStamp + ".xls";
            // The short time with colons removed, for example "9:05" becoming "905", names the new
            // sheet; the exact text follows the current culture.
            Nsheet = System.DateTime.Now.ToShortTimeString().Replace(":", "");
            exAgent.CreateNewSheet(desFullName, NewSheet, Nsheet, "");
            FillInExcelData(columns, dsSource, 2, 1);

            // Called after the data is filled, so the base class works on the completed sheet.
            base.WriteExcelReport(fileType);

        }

    }
}
