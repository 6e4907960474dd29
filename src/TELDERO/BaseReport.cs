/*
 * Base for report classes. A subclass fills columns and dsSource, and WriteExcelReport saves the
 * workbook that exAgent holds, then shows Excel when PrintType is "JustExcel". exAgent has to be
 * assigned before WriteExcelReport, because no constructor creates one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using ExcelX.ExcelLib;
using ReflectionStudio.Core.Events;

namespace WPFExcelReport
{
    public class BaseReport
    {
        public ArrayList columns = new ArrayList();
        public ExcelAgent exAgent;
        public DataSet dsSource;
        public string PrintType = "";

        public BaseReport()
        {
        }

        public BaseReport(Dictionary<string, object> dicParamater)
        {
        }

        public virtual void WriteExcelReport(string fileType)
        {
            // Any failure, such as a null exAgent, is logged through Tracer.Error and not
            // rethrown.
            try
            {
                this.exAgent.Save();
                // Any other PrintType leaves Excel's visibility as it was.
                if (this.PrintType == "JustExcel")
                {
                    this.exAgent._app.Visible = true;
                }
            }
            catch (Exception ex)
            { Tracer.Error(ex.StackTrace, ex); }
        }
    }
}
