// Stand-in for the ReflectionStudio framework that the WPFExcelReport shell is built on, which is not here:
// only the types and members that the screen calls. Tracer and EventDispatcher write to System.Diagnostics.Trace.
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Controls;

namespace ReflectionStudio.Components.UserControls
{
    public class DocumentBase : UserControl
    {
        public string Title { get; set; }

        public virtual void SetUp(Dictionary<string, object> dicParamater)
        {
        }
    }
}

namespace ReflectionStudio.Core.Database
{
    public class INTEXDataSet : DataSet
    {
    }
}

namespace Labs.Filtering
{
    public class FilteringDataGrid : DataGrid
    {
    }
}

namespace ReflectionStudio.Core.Events
{
    public enum StatusEventType
    {
        Busy,
        Normal
    }

    public static class Tracer
    {
        public static void Error(string message, Exception ex)
        {
            Trace.TraceError(message + Environment.NewLine + ex);
        }
    }

    public class EventDispatcher
    {
        public static readonly EventDispatcher Instance = new EventDispatcher();

        public void RaiseStatus(string message, StatusEventType type)
        {
            Trace.WriteLine(message, type.ToString());
        }
    }
}
