/*
 * Turns numeric error codes into formatted messages and wraps them in the matching .NET exception
 * types. Each factory method pairs an ErrorType category with an error code. FormatErrorMessage
 * looks up the code's message template in a map built once by a lazily created single instance and
 * fills in any arguments. AppendErrorCode then combines the message, the category, the assembly
 * code and a four-digit error number through one shared format string. Codes with no map entry
 * fall back to the DefaultError text but keep their own number.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// Builds formatted error messages and creates exceptions for this assembly.
    /// </summary>
    internal sealed class ER
    {
        private const string assemblyCode = "";

        /// <summary>
        /// Created on first use of Instance and then shared by every static factory, so the map is
        /// built only once.
        /// </summary>
        private static ER instance;

        /// <summary>
        /// Codes 0 to 10 cover general failures and 200 and above cover specific ones. Each value
        /// must be distinct, because ConstructErrorMapping adds them with Dictionary.Add, which
        /// throws on a duplicate key.
        /// </summary>
        internal const int DefaultError = 0;
        internal const int NotSupported = 1;
        internal const int NotImplemented = 2;
        internal const int ArgumentNull = 3;
        internal const int ArgumentOutOfRangeDefault = 4;
        internal const int KeyNotFound = 5;
        internal const int IndexOutOfRange = 6;
        internal const int ObjectDisposed = 7;
        internal const int GenericInvalidOperation = 8;
        internal const int GenericInvalidOperationWithInfo = 9;
        internal const int UnexpectedError = 10;
        internal const int OnlyOneOcrError = 200;
        internal const int NoOCRProcess = 201;
        internal const int InvalidEntryIdArgument = 202;

        /// <summary>
        /// Maps each code constant to its message template. It is filled only by
        /// ConstructErrorMapping and is read by both FormatErrorMessage overloads.
        /// </summary>
        private Dictionary<int, string> errorMapping = new Dictionary<int, string>();

        private ER()
        {
            errorMapping = new Dictionary<int, string>();
            ConstructErrorMapping();
        }

        /// <summary>
        /// Builds the single instance the first time any factory formats a message, and returns
        /// that same instance and map on every later call.
        /// </summary>
        private static ER Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ER();
                }
                return instance;
            }
        }

        private static IDictionary<int, string> ErrorMapping
        {
            get { return Instance.errorMapping; }
        }

        private static string ErrorFormatString
        {
            get { return Errors.ErrorFormatString; }
        }

        private static string NullToString
        {
            get { return Errors.Null; }
        }

        /// <summary>
        /// The template is returned without string.Format, so any placeholders in it stay as
        /// written. An unknown code such as 999 gets the DefaultError text, but AppendErrorCode
        /// still receives 999 and renders it as "0999".
        /// </summary>
        private static string FormatErrorMessage(int type, int errorCode)
        {
            string message = string.Empty;
            if (ErrorMapping.ContainsKey(errorCode))
            {
                message = ErrorMapping[errorCode];
            }
            else
            {
                message = ErrorMapping[DefaultError];
            }
            return AppendErrorCode(message, type, errorCode);
        }

        private static string FormatErrorMessage(int type, int errorCode, params object[] args)
        {
            string message = string.Empty;
            if (ErrorMapping.ContainsKey(errorCode))
            {
                // string.Format throws FormatException if the template refers to more arguments
                // than args holds.
                message = string.Format(ErrorMapping[errorCode], args);
            }
            else
            {
                // The fallback text is not formatted, so the supplied args are dropped for unknown
                // codes.
                message = ErrorMapping[DefaultError];
            }
            return AppendErrorCode(message, type, errorCode);
        }

        private static string AppendErrorCode(string message, int type, int errorCode)
        {
            // D4 pads the code to at least four digits, so 5 becomes "0005" and 201 becomes
            // "0201". Values above 9999 keep all their digits, and a negative code keeps its sign,
            // so -5 becomes "-0005".
            return string.Format(ErrorFormatString, new object[] { message, type, assemblyCode, errorCode.ToString("D4") });
        }

        internal static Exception NewInvalidOperationException()
        {
            // Frame 0 is this method and frame 1 is its caller, whose type name, method name and
            // source line fill the GenericInvalidOperationWithInfo template. The line number is 0
            // when no symbol information is available. Any exception while reading the frame, such
            // as a null ReflectedType, is swallowed, and the generic message without caller
            // details is used instead.
            try
            {
                StackTrace trace = new StackTrace(true);
                if (trace.FrameCount > 1)
                {
                    StackFrame frame = trace.GetFrame(1);
                    MethodBase method = frame.GetMethod();
                    int line = frame.GetFileLineNumber();
                    return new InvalidOperationException(FormatErrorMessage((int)ErrorType.InvalidOperation, GenericInvalidOperationWithInfo, new object[] { method.ReflectedType.Name, method.Name, line }));
                }
            }
            catch
            {
            }
            return new InvalidOperationException(FormatErrorMessage((int)ErrorType.InvalidOperation, GenericInvalidOperation));
        }

        internal static Exception NewInvalidOperationException(int errorCode)
        {
            // Casting null to object[] passes a null array rather than an array holding one null,
            // so the next overload takes its no-formatting branch.
            return NewInvalidOperationException(errorCode, (Exception)null, (object[])null);
        }

        internal static Exception NewInvalidOperationException(int errorCode, Exception inner, params object[] args)
        {
            // A null args array, whether passed explicitly or through the single-code overload,
            // selects the plain lookup so string.Format is never called with null.
            if (args == null)
            {
                return new InvalidOperationException(FormatErrorMessage((int)ErrorType.InvalidOperation, errorCode), inner);
            }
            return new InvalidOperationException(FormatErrorMessage((int)ErrorType.InvalidOperation, errorCode, args), inner);
        }

        internal static Exception NewInvalidOperationException(int errorCode, params object[] args)
        {
            if (args == null)
            {
                return new InvalidOperationException(FormatErrorMessage((int)ErrorType.InvalidOperation, errorCode));
            }
            return new InvalidOperationException(FormatErrorMessage((int)ErrorType.InvalidOperation, errorCode, args));
        }

        /// <summary>
        /// Uses the Generic category, and the code's template is used without argument
        /// substitution.
        /// </summary>
        internal static Exception NewException(int errorCode)
        {
            return new Exception(FormatErrorMessage((int)ErrorType.Generic, errorCode));
        }

        internal static Exception NewException(int errorCode, Exception innerException)
        {
            return new Exception(FormatErrorMessage((int)ErrorType.Generic, errorCode), innerException);
        }

        internal static Exception NewException(int errorCode, params object[] args)
        {
            return new Exception(FormatErrorMessage((int)ErrorType.Generic, errorCode, args));
        }

        internal static Exception NewException(int errorCode, Exception innerException, params object[] args)
        {
            return new Exception(FormatErrorMessage((int)ErrorType.Generic, errorCode, args), innerException);
        }

        internal static Exception NewObjectDisposedException(string objectName)
        {
            // objectName serves both as the exception's ObjectName and as the template argument.
            return new ObjectDisposedException(objectName, FormatErrorMessage((int)ErrorType.ObjectDisposed, ObjectDisposed, new object[] { objectName }));
        }

        internal static Exception NewIndexOutOfRangeException(object index)
        {
            // string.Format renders null as empty text, so the Errors.Null text is substituted to
            // keep a visible placeholder in the message.
            if (index == null)
            {
                index = NullToString;
            }
            return new IndexOutOfRangeException(FormatErrorMessage((int)ErrorType.IndexOutOfRange, IndexOutOfRange, new object[] { index }));
        }

        internal static Exception NewKeyNotFoundException(object key)
        {
            if (key == null)
            {
                key = NullToString;
            }
            return new KeyNotFoundException(FormatErrorMessage((int)ErrorType.KeyNotFound, KeyNotFound, new object[] { key }));
        }

        /// <summary>
        /// This overload does no formatting, so placeholders in the template remain unfilled.
        /// </summary>
        internal static Exception NewArgumentException(int errorCode, string param)
        {
            return new ArgumentException(FormatErrorMessage((int)ErrorType.Argument, errorCode), param);
        }

        internal static Exception NewArgumentException(int errorCode, string param, params object[] args)
        {
            return new ArgumentException(FormatErrorMessage((int)ErrorType.Argument, errorCode, args), param);
        }

        internal static Exception NewArgumentOutOfRangeException(string arg)
        {
            // Casting null to string selects the overload that takes a range message, so the
            // default template applies.
            return NewArgumentOutOfRangeException(arg, (string)null);
        }

        internal static Exception NewArgumentOutOfRangeException(string arg, string rangeMessage)
        {
            // The default template, filled with the parameter name, is used only when no custom
            // message is given. A non-empty rangeMessage is passed through verbatim, without the
            // category or error code appended.
            if (string.IsNullOrEmpty(rangeMessage))
            {
                return new ArgumentOutOfRangeException(arg, FormatErrorMessage((int)ErrorType.Argument, ArgumentOutOfRangeDefault, new object[] { arg }));
            }
            return new ArgumentOutOfRangeException(arg, rangeMessage);
        }

        internal static Exception NewArgumentOutOfRangeException(string arg, object value)
        {
            // Selects the three-parameter overload with no custom message, so the default template
            // is used.
            return NewArgumentOutOfRangeException(arg, value, (string)null);
        }

        internal static Exception NewArgumentOutOfRangeException(string arg, object value, string rangeMessage)
        {
            // This follows the same rule as the two-argument form, and value is also stored as the
            // exception's ActualValue.
            if (string.IsNullOrEmpty(rangeMessage))
            {
                return new ArgumentOutOfRangeException(arg, value, FormatErrorMessage((int)ErrorType.Argument, ArgumentOutOfRangeDefault, new object[] { arg }));
            }
            return new ArgumentOutOfRangeException(arg, value, rangeMessage);
        }

        /// <summary>
        /// param becomes both the exception's ParamName and the argument of the ArgumentNull
        /// template.
        /// </summary>
        internal static Exception NewArgumentNullException(string param)
        {
            return new ArgumentNullException(param, FormatErrorMessage((int)ErrorType.Argument, ArgumentNull, new object[] { param }));
        }

        internal static Exception NewNotSupportedException()
        {
            return new NotSupportedException(FormatErrorMessage((int)ErrorType.NotSupported, NotSupported));
        }

        internal static Exception NewNotImplementedException()
        {
            return new NotSupportedException(FormatErrorMessage((int)ErrorType.NotImplemented, NotImplemented));
        }

        private void ConstructErrorMapping()
        {
            // A new code needs both a constant above and an entry here. Without the entry, its
            // messages fall back to the DefaultError text.
            errorMapping.Add(DefaultError, Errors.DefaultError);
            errorMapping.Add(NotSupported, Errors.NotSupported);
            errorMapping.Add(NotImplemented, Errors.NotImplemented);
            errorMapping.Add(ArgumentNull, Errors.ArgumentNull);
            errorMapping.Add(ArgumentOutOfRangeDefault, Errors.ArgumentOutOfRangeDefault);
            errorMapping.Add(KeyNotFound, Errors.KeyNotFound);
            errorMapping.Add(IndexOutOfRange, Errors.IndexOutOfRange);
            errorMapping.Add(ObjectDisposed, Errors.ObjectDisposed);
            errorMapping.Add(GenericInvalidOperation, Errors.GenericinvalidOperation);
            errorMapping.Add(GenericInvalidOperationWithInfo, Errors.GenericInvalidOperationWithInfo);
            errorMapping.Add(UnexpectedError, Errors.UnexpectedError);
            errorMapping.Add(OnlyOneOcrError, Errors.OnlyOneOcrError);
            errorMapping.Add(NoOCRProcess, Errors.NoOCRProcess);
            errorMapping.Add(InvalidEntryIdArgument, Errors.InvalidEntryIdArgument);
        }

        /// <summary>
        /// The numeric value of an ErrorType fills the category slot of every formatted message. It
        /// is independent of the error codes: KeyNotFound is 5 in both, but IndexOutOfRange is
        /// category 4 and code 6.
        /// </summary>
        internal enum ErrorType : int
        {
            Generic = 0,
            InvalidOperation = 1,
            Windows = 2,
            ObjectDisposed = 3,
            IndexOutOfRange = 4,
            KeyNotFound = 5,
            Argument = 6,
            NotImplemented = 7,
            NotSupported = 8,
        }
    }
}
