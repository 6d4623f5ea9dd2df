using System;
using System.Runtime.InteropServices;

namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// An error reported by the repository client library. The library raises COM errors whose
    /// HRESULT carries FACILITY_ITF (0x8004xxxx) and the repository's error code in the low word,
    /// for example 9001 when an entry does not exist.
    /// </summary>
    public class LFSOException : Exception
    {
        private const int FacilityMask = unchecked((int)0xFFFF0000);
        private const int FacilityItf = unchecked((int)0x80040000);

        public LFSOException(COMException exception)
            : base(exception.Message, exception)
        {
            ErrorCode = exception.ErrorCode & 0xFFFF;
        }

        public LFSOException(int errorCode, string message)
            : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }

        public static bool IsLFSOException(COMException exception)
        {
            return exception != null && (exception.ErrorCode & FacilityMask) == FacilityItf;
        }
    }
}
