using System;

namespace Obnevio
{
    /// <summary>
    /// Event data carrying one value of type T.
    /// </summary>
    public class EventArgs<T> : System.EventArgs
    {
        public EventArgs(T value)
        {
            this.Value = value;
        }

        public T Value { get; private set; }
    }

    /// <summary>
    /// Event data for a value that changed from OldValue to NewValue.
    /// </summary>
    public class ChangedEventArgs<T> : System.EventArgs
    {
        public ChangedEventArgs(T oldValue, T newValue)
        {
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

        public T OldValue { get; private set; }
        public T NewValue { get; private set; }
    }

    /// <summary>
    /// Event data carrying a string.
    /// </summary>
    public class StringArgs : System.EventArgs
    {
        public StringArgs(string data)
        {
            this.StringData = data;
        }

        public string StringData { get; private set; }
    }

    /// <summary>
    /// An error reported through BaseProject.ShowError. ReportedInUI tells whether it has already
    /// been shown to the user.
    /// </summary>
    public class ErrorEventArgs : System.EventArgs
    {
        public ErrorEventArgs(Exception exception, string message, bool reportedInUI)
        {
            this.Exception = exception;
            this.Message = message;
            this.ReportedInUI = reportedInUI;
        }

        public Exception Exception { get; private set; }
        public string Message { get; private set; }
        public bool ReportedInUI { get; private set; }
    }

    public delegate void VoidDelegate();
}
