/*
 * Wraps one Excel Application, which is created with each ExcelAgent. Open loads a workbook.
 * CreateNewSheet then takes a sheet of it by name, renames it and saves the workbook under a new
 * file. The cell methods all work on that _sheet. So Open and CreateNewSheet must both run before
 * any cell call, or _workbook or _sheet is still null.
 */
using Microsoft.Office.Interop.Excel;

namespace ExcelX.ExcelLib
{
    public class ExcelAgent
    {
        public Application _app = new Application();
        public Workbook _workbook;
        public Worksheet _sheet;
        public string Company = "";
        public string strExcelFile = "";

        public void Open(string fileName)
        {
            this._workbook = this._app.Workbooks.Open(fileName);
        }

        public void CreateNewSheet(string desFile, string templateSheet, string newSheet, string title)
        {
            this._sheet = (Worksheet)this._workbook.Worksheets[templateSheet];
            this._sheet.Name = newSheet;
            this._workbook.SaveAs(desFile);
        }

        public void Save()
        {
            this._workbook.Save();
        }

        /// <summary>
        /// Row and column are 1-based, as in Excel.
        /// </summary>
        public void SetCellValue(int row, int column, string value)
        {
            ((Range)this._sheet.Cells[row, column]).Value2 = value;
        }

        public object GetCellValue(int row, int column)
        {
            return ((Range)this._sheet.Cells[row, column]).Value2;
        }

        /// <summary>
        /// Concatenates the values row by row and left to right within each row. An empty cell adds
        /// nothing, because concatenating null gives "". For example, "NM" in row 1, column 1 and
        /// "32" in row 1, column 2 give "NM32".
        /// </summary>
        public string GetRangeValue(int rowStart, int rowEnd, int columnStart, int columnEnd)
        {
            string value = "";
            for (int row = rowStart; row <= rowEnd; row++)
            {
                for (int column = columnStart; column <= columnEnd; column++)
                {
                    value += this.GetCellValue(row, column);
                }
            }
            return value;
        }

        public void HideRows(int rowStart, int columnStart, int rowEnd, int columnEnd)
        {
            // Every row from rowStart through rowEnd is hidden completely; the column arguments
            // only choose the corner cells.
            this._sheet.get_Range(this._sheet.Cells[rowStart, columnStart], this._sheet.Cells[rowEnd, columnEnd]).EntireRow.Hidden = true;
        }
    }
}
