/*
 * Builds a GSMATKGBReport that writes into the ExcelAgent of a GSMATKGBData, runs WriteExcelReport
 * with the "JustExcel" print type, and reads the cells back. It also checks the workbook's file
 * name and whether Excel is shown.
 */
using System.Collections.Generic;
using System.Data;
using Xunit;

namespace WPFExcelReport.Tests
{
    public class ReportTests
    {
        private static GSMATKGBReport NewReport(DataSet dsSource)
        {
            Dictionary<string, object> dicParamater = new Dictionary<string, object>();
            dicParamater["Company"] = "BL";
            dicParamater["ExcelFile"] = @"BL\BLStandard.xls";
            GSMATKGBData m_DataX = new GSMATKGBData(dicParamater);
            // Starting hidden lets the visibility check show that WriteExcelReport turned Excel
            // on.
            m_DataX.exAgent._app.Visible = false;
            GSMATKGBReport m_rpt = new GSMATKGBReport(dicParamater);
            m_rpt.dsSource = dsSource;
            m_rpt.PrintType = "JustExcel";
            // Sharing the agent means the report writes into the workbook that the data class
            // opened.
            m_rpt.exAgent = m_DataX.exAgent;
            return m_rpt;
        }

        [Fact]
        public void ReportWritesEveryLotIntoTheWorkbookAndShowsIt()
        {
            DataSet setUI = new DataSet();
            DataTable table = setUI.Tables.Add("GSMATKGB");
            GSMATKGBReport m_rpt = NewReport(setUI);
            // The source table's columns are named after the report's columns, and each cell holds
            // that column name plus the lot number. For example, the first column of lot 1 holds
            // that column's name followed by "1".
            foreach (string colname in m_rpt.columns)
            {
                table.Columns.Add(colname);
            }
            for (int lot = 0; lot < 3; lot++)
            {
                DataRow row = table.NewRow();
                foreach (string colname in m_rpt.columns)
                {
                    row[colname] = colname + lot;
                }
                table.Rows.Add(row);
            }

            m_rpt.WriteExcelReport("EXCEL");

            for (int lot = 0; lot < 3; lot++)
            {
                for (int column = 1; column <= m_rpt.columns.Count; column++)
                {
                    // Lot n lands in row n + 2, and column order follows m_rpt.columns.
                    Assert.Equal(m_rpt.columns[column - 1].ToString() + lot, m_rpt.exAgent.GetCellValue(lot + 2, column));
                }
            }
            // Row 5 comes right after the three lots in rows 2 to 4, so it staying empty shows
            // that no extra row was written.
            Assert.Null(m_rpt.exAgent.GetCellValue(5, 1));
            // The workbook now carries the Warehouse file name it was saved under.
            Assert.StartsWith(@"Warehouse\按成份查询纱线库存", m_rpt.exAgent._workbook.FullName);
            Assert.True(m_rpt.exAgent._app.Visible);
        }

        [Fact]
        public void ReportBeforeAnyQueryWritesNoCell()
        {
            // The DataSet has no GSMATKGB table, so the report has no rows to write.
            GSMATKGBReport m_rpt = NewReport(new DataSet());

            m_rpt.WriteExcelReport("EXCEL");

            Assert.Null(m_rpt.exAgent.GetCellValue(2, 1));
        }
    }
}
