/*
 * Static helpers around COM references. AddRef returns a runtime wrapper for an object's IUnknown,
 * Release drops a wrapper's reference, and both discard any exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

internal class CEventClass
{
    [SecuritySafeCritical]
    public static object AddRef(object @object)
    {
        if (@object == null)
        {
            return @object;
        }

        IntPtr pUnk = IntPtr.Zero;
        
        try
        {
            // GetIUnknownForObject adds a reference, which the finally block releases once the
            // wrapper is obtained.
            IntPtr iUnknownForObject = Marshal.GetIUnknownForObject(@object);
            pUnk = iUnknownForObject;
            return Marshal.GetObjectForIUnknown(pUnk);
        }
        catch (Exception)
        {
        }
        finally
        {
            if (pUnk != IntPtr.Zero)
            {
                Marshal.Release(pUnk);
            }
        }

        // Reached only when a call above threw, so failure yields null instead of an exception.
        return null;
    }

    [SecuritySafeCritical]
    public static void Release(object @object)
    {
        if (@object != null)
        {
            try
            {
                // Exceptions, such as the one for an object that is not a COM wrapper, are
                // discarded.
                Marshal.ReleaseComObject(@object);
            }
            catch (Exception)
            {
            }
        }
    }
} ;
