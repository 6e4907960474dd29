// Stand-in for Microsoft.Office.Interop.Excel, Excel's interop assembly, which is not served; Excel does not run here.
// Only the members that ExcelAgent calls, keeping workbooks, sheets and cells in memory. There are no template files:
// Open starts an empty workbook named after the file, and a sheet asked for by name is started blank.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public bool Visible { get; set; }

        public Workbooks Workbooks { get; } = new Workbooks();
    }

    public class Workbooks
    {
        public Workbook Open(string Filename)
        {
            return new Workbook { FullName = Filename };
        }
    }

    public class Workbook
    {
        public string FullName { get; set; }

        public Sheets Worksheets { get; } = new Sheets();

        /// <summary>
        /// Saving does nothing in this stub, whereas Excel writes the workbook to its file.
        /// </summary>
        public void Save()
        {
        }

        /// <summary>
        /// Only FullName changes here, whereas Excel writes the workbook out under the new name.
        /// </summary>
        public void SaveAs(string Filename)
        {
            this.FullName = Filename;
        }
    }

    public class Sheets
    {
        private List<Worksheet> m_Sheets = new List<Worksheet>();

        public object this[object Index]
        {
            get
            {
                // Index is cast to string, so only a sheet name works here, whereas Excel also
                // accepts a 1-based number.
                Worksheet sheet = this.m_Sheets.Find(s => s.Name == (string)Index);
                if (sheet == null)
                {
                    sheet = new Worksheet { Name = (string)Index };
                    this.m_Sheets.Add(sheet);
                }
                return sheet;
            }
        }
    }

    public class Worksheet
    {
        internal Dictionary<long, object> m_Values = new Dictionary<long, object>();
        internal HashSet<int> m_HiddenRows = new HashSet<int>();

        public string Name { get; set; }

        public Range Cells
        {
            get { return new Range(this, 1, 1, int.MaxValue); }
        }

        public Range get_Range(object Cell1, object Cell2)
        {
            Range from = (Range)Cell1;
            Range to = (Range)Cell2;
            return new Range(this, from.Row, from.Column, to.Row);
        }
    }

    public class Range
    {
        private Worksheet m_Sheet;
        private int m_RowEnd;

        internal Range(Worksheet sheet, int row, int column, int rowEnd)
        {
            this.m_Sheet = sheet;
            this.Row = row;
            this.Column = column;
            this.m_RowEnd = rowEnd;
        }

        public int Row { get; private set; }

        public int Column { get; private set; }

        public object this[object RowIndex, object ColumnIndex]
        {
            get { return new Range(this.m_Sheet, this.Row + (int)RowIndex - 1, this.Column + (int)ColumnIndex - 1, this.Row + (int)RowIndex - 1); }
        }

        public object Value2
        {
            get
            {
                object value;
                this.m_Sheet.m_Values.TryGetValue(((long)this.Row << 32) + this.Column, out value);
                return value;
            }
            set { this.m_Sheet.m_Values[((long)this.Row << 32) + this.Column] = value; }
        }

        public Range EntireRow
        {
            get { return new Range(this.m_Sheet, this.Row, 1, this.m_RowEnd); }
        }

        public object Hidden
        {
            set
            {
                for (int row = this.Row; row <= this.m_RowEnd; row++)
                {
                    if ((bool)value)
                    {
                        this.m_Sheet.m_HiddenRows.Add(row);
                    }
                    else
                    {
                        this.m_Sheet.m_HiddenRows.Remove(row);
                    }
                }
            }
        }
    }
}
