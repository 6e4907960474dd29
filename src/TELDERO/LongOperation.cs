/*
 * Meant for a using block. The constructor sets a busy status with the message and a wait cursor.
 * Dispose clears the cursor override and resets the status to Normal with an empty message.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ReflectionStudio.Core.Events;

namespace WPFExcelReport.Events
{
    public class LongOperation : IDisposable
    {
        public LongOperation(UIElement owner, string message)
        {
            EventDispatcher.Instance.RaiseStatus(message, StatusEventType.Busy);
            Mouse.OverrideCursor = Cursors.Wait;
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = null;
            EventDispatcher.Instance.RaiseStatus("", StatusEventType.Normal);
        }
    }
}
