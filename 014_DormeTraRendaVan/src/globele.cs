/*
 * Models a native COM object as one pointer to its function table, and declares setters for that
 * table's seven IUnknown and IDispatch slots, in COM vtable order.
 */
using System;
using System.Reflection.Emit;
using System.Security.Principal;
using System.Security;
using System.Security.Permissions;
using Microsoft.Win32;

namespace DormeTra.RendaVan
{
    #region Virtual table

    internal struct CINTERFACE
    {
        /// <summary>
        /// Must stay the first field, because a COM interface pointer addresses memory whose first
        /// word is the vtable pointer.
        /// </summary>
        public System.IntPtr pVTable;
    };

    interface IVTable
    {
        void SetQueryInterface(IntPtr ptr);
        void SetAddRef(IntPtr ptr);
        void SetRelease(IntPtr ptr);
        void SetGetTypeInfoCount(IntPtr ptr);
        void SetGetTypeInfo(IntPtr ptr);
        void SetGetIDsOfNames(IntPtr ptr);
        void SetInvoke(IntPtr ptr);
    }
    #endregion
}
