/*
 * Exposes one COM enum value as a read-only managed object. Value, Name, DisplayName and Enabled
 * each read the IConverterEnumValue in pInterface and then keep the wrapper alive until the call
 * returns. Dispose releases that COM reference and sets pInterface to null. It runs Finalize0 when
 * disposing and Finalize1 otherwise; Finalize1 first writes any strStack text to debug output.
 */
#define DEBUG
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;
namespace DormeTra.RendaVan;
public class ConverterEnumValue : RendaVanClass, IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal IConverterEnumValue pInterface = null;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal override object RendaVanInterface
    {
        [SecuritySafeCritical]
        get
        {
            return pInterface;
        }
    }

    [SecuritySafeCritical]
    internal ConverterEnumValue(object p)
    {
        strStack = null;
        // A p of the wrong interface throws InvalidCastException here. A null p leaves pInterface
        // null, so every getter would then throw NullReferenceException.
        pInterface = (IConverterEnumValue)p;
        CDebugObjects.Debug(this);
    }

    [SecuritySafeCritical]
    private void Finalize0()
    {
        try
        {
            IConverterEnumValue converterEnumValue = pInterface;
            if (converterEnumValue != null)
            {
                Marshal.ReleaseComObject(converterEnumValue);
            }
        }
        catch (Exception)
        {
        }
        pInterface = null;
    }

    /// <summary>
    /// Differs from Finalize0 only by the Debug.Write of strStack, which the DEBUG define keeps in
    /// the build.
    /// </summary>
    [SecuritySafeCritical]
    private void Finalize1()
    {
        if (strStack != null)
        {
            Debug.Write(strStack);
        }
        try
        {
            IConverterEnumValue converterEnumValue = pInterface;
            if (converterEnumValue != null)
            {
                Marshal.ReleaseComObject(converterEnumValue);
            }
        }
        catch (Exception)
        {
        }
        pInterface = null;
    }

    public int Value
    {
        [SecuritySafeCritical]
        get
        {
            // The integer the COM side reports for this entry; no range is checked here.
            int value = pInterface.Value;
            GC.KeepAlive(this);
            return value;
        }
    }

    public string Name
    {
        [SecuritySafeCritical]
        get
        {
            string name = pInterface.Name;
            GC.KeepAlive(this);
            return name;
        }
    }

    public string DisplayName
    {
        [SecuritySafeCritical]
        get
        {
            string displayName = pInterface.DisplayName;
            GC.KeepAlive(this);
            return displayName;
        }
    }

    public bool Enabled
    {
        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            bool enabled = pInterface.Enabled;
            GC.KeepAlive(this);
            return enabled;
        }
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            Finalize0();
        }
        else
        {
            Finalize1();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        // Called after Dispose(true) so that no finalizer repeats the release of the COM
        // reference.
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}
