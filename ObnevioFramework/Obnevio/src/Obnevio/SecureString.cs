/*
 * Holds a password as a read-only System.Security.SecureString and turns it back into a plain
 * string only on request.
 */
using System;
using System.Runtime.InteropServices;

namespace Obnevio
{
    /// <summary>
    /// A password kept in a System.Security.SecureString; ToUnsecureString reads it back when a
    /// connection is opened.
    /// </summary>
    public sealed class SecureString : IDisposable
    {
        private readonly System.Security.SecureString value = new System.Security.SecureString();

        public SecureString(string text)
        {
            // Null text stores an empty password.
            foreach (char c in text ?? string.Empty)
                this.value.AppendChar(c);
            this.value.MakeReadOnly();
        }

        public string ToUnsecureString()
        {
            // The characters are copied to an unmanaged buffer, which is zeroed and freed in
            // finally even when reading it throws.
            IntPtr ptr = Marshal.SecureStringToGlobalAllocUnicode(this.value);
            try
            {
                return Marshal.PtrToStringUni(ptr);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(ptr);
            }
        }

        public void Dispose()
        {
            this.value.Dispose();
        }
    }
}
