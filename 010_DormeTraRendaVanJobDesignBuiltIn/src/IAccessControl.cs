/*
 * Declares a COM access control interface for managed callers and implementers. Lists and trustees
 * pass as raw native pointers, which the implementer reads and writes itself.
 */
using System;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
	/// <summary>
	/// The COM access control interface that CoInitializeSecurity takes (AccessControl implements it).
	/// </summary>
	[ComImport, Guid("EEDD23E0-8410-11CE-A1C3-08002B2B8D8F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IAccessControl
	{
		/// <summary>
		/// The members must keep this order, because a ComImport interface maps them by position to
		/// the vtable slots after IUnknown's three.
		/// </summary>
		void GrantAccessRights([In] IntPtr pAccessList);
		void SetAccessRights([In] IntPtr pAccessList);
		void SetOwner([In] IntPtr pOwner, [In] IntPtr pGroup);
		void RevokeAccessRights([In][MarshalAs(UnmanagedType.LPWStr)] string lpProperty, [In][MarshalAs(UnmanagedType.U4)] int cTrustees, [In] IntPtr prgTrustees);
		void GetAllAccessRights([In][MarshalAs(UnmanagedType.LPWStr)] string lpProperty, out IntPtr ppAccessList, out IntPtr ppOwner, out IntPtr ppGroup);
		/// <summary>
		/// AccessRights is marshalled as a 32-bit unsigned value, and the result comes back as a
		/// Win32 BOOL.
		/// </summary>
		void IsAccessAllowed([In] IntPtr pTrustee, [In][MarshalAs(UnmanagedType.LPWStr)] string lpProperty, [In][MarshalAs(UnmanagedType.U4)] int AccessRights, [MarshalAs(UnmanagedType.Bool)] out bool pfAccessAllowed);
	}
}
