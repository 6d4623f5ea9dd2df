/*
 * Implements IAccessControl so that an instance can be passed as the first argument of
 * CoInitializeSecurity in JobExecutionUnit.InitializeSecurity. Of its members, only
 * IsAccessAllowed produces a result, and it answers "allowed" to every request.
 */
using System;
using System.Runtime.InteropServices;

using System.Runtime.CompilerServices;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
       internal class AccessControl: IAccessControl
    {
        #region IAccessControl
         public void GrantAccessRights([In]IntPtr pAccessList)
        {
 	        throw new NotImplementedException();
        }

         public void SetAccessRights([In]IntPtr  pAccessList)
        {
 	       throw new NotImplementedException();
        }

         public void SetOwner([In]IntPtr pOwner, [In]IntPtr pGroup)
        {
 		   throw new NotImplementedException();
        }

         public void RevokeAccessRights([In][MarshalAs(UnmanagedType.LPWStr)]string lpProperty, [In][MarshalAs(UnmanagedType.U4)] int cTrustees, [In]IntPtr  prgTrustees)
        {
 		   throw new NotImplementedException();
        }

         public void GetAllAccessRights([In][MarshalAs(UnmanagedType.LPWStr)]string lpProperty, out IntPtr ppAccessList, out IntPtr ppOwner, out IntPtr IntPtrppGroup)
        {
 		   throw new NotImplementedException();
        }

         public void IsAccessAllowed([In]IntPtr pTrustee, [In][MarshalAs(UnmanagedType.LPWStr)]string lpProperty, [In][MarshalAs(UnmanagedType.U4)] int AccessRights, [MarshalAs(UnmanagedType.Bool)]out bool pfAccessAllowed)
        {
            // The trustee, property and requested rights are never examined, so every access check
            // made through this object succeeds.
            pfAccessAllowed = true;
        }

        #endregion IAccessControl

    }
}
