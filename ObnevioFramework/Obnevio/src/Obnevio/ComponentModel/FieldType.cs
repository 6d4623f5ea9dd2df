using System;

namespace Obnevio.ComponentModel
{
    /// <summary>
    /// The value type of a repository field.
    /// </summary>
    [CLSCompliant(false)]
    public enum FieldType
    {
        String,
        Integer,
        LongInteger,
        Numeric,
        Date,
        Time,
        DateTime,
        List,
        Data
    }

    /// <summary>
    /// The rights the current user holds on a field.
    /// </summary>
    [Flags]
    public enum FieldSecurity
    {
        None = 0,
        ReadField = 0x01,
        WriteField = 0x02,
        WriteLink = 0x04,
        All = ReadField | WriteField | WriteLink
    }

    /// <summary>
    /// One reason a field value was refused, with the index of the value it concerns.
    /// </summary>
    public class FieldValidationError
    {
        public FieldValidationError(string fieldName, int index, string message)
        {
            this.FieldName = fieldName;
            this.Index = index;
            this.Message = message;
        }

        public string FieldName { get; private set; }
        public int Index { get; private set; }
        public string Message { get; private set; }

        public override string ToString()
        {
            return this.Message;
        }
    }

    /// <summary>
    /// A control that moves focus to its own selection rather than through Control.Focus.
    /// </summary>
    public interface ICustomSelectionFocus
    {
        void SetSelectionFocus(bool selectAll);
    }
}
