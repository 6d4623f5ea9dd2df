/*
 * Wraps a COM collection of enum values. Count and GetItem read the IConverterEnumValues in
 * pInterface, and GetItem wraps each entry with ConverterEnumValueMarshaler. GetEnumerator passes
 * the COM enumerator to ConverterEnumValueEnumerator so the collection works with foreach. Dispose
 * releases the COM reference and sets pInterface to null.
 */
#define DEBUG
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;
namespace DormeTra.RendaVan;
public class ConverterEnumValues : RendaVanClass, IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal IConverterEnumValues pInterface = null;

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
    internal ConverterEnumValues(object p)
    {
        strStack = null;
        // The cast throws InvalidCastException when p is not an IConverterEnumValues; a null p
        // leaves every member dereferencing null.
        pInterface = (IConverterEnumValues)p;
        CDebugObjects.Debug(this);
    }

    [SecuritySafeCritical]
    private void Finalize0()
    {
        try
        {
            IConverterEnumValues converterEnumValues = pInterface;
            if (converterEnumValues != null)
            {
                Marshal.ReleaseComObject(converterEnumValues);
            }
        }
        catch (Exception)
        {
        }
        pInterface = null;
    }

    [SecuritySafeCritical]
    private void Finalize1()
    {
        // strStack is written only on the Dispose(false) path and only when it has been set, since
        // the constructor clears it.
        if (strStack != null)
        {
            Debug.Write(strStack);
        }
        try
        {
            IConverterEnumValues converterEnumValues = pInterface;
            if (converterEnumValues != null)
            {
                Marshal.ReleaseComObject(converterEnumValues);
            }
        }
        catch (Exception)
        {
        }
        pInterface = null;
    }

    [SecuritySafeCritical]
    public IEnumerator GetEnumerator()
    {
        // This public GetEnumerator alone lets foreach iterate the class, even though it declares
        // no IEnumerable.
        ConverterEnumValueEnumerator Result = new ConverterEnumValueEnumerator(pInterface.GetEnumerator());
        GC.KeepAlive(this);
        return Result;
    }

    [SecuritySafeCritical]
    public void GetItem(object Index, out ConverterEnumValue Item)
    {
        // Index goes to the COM indexer unchanged, so the COM side decides what it accepts. The
        // returned entry is wrapped as a ConverterEnumValue.
        Item = ConverterEnumValueMarshaler.InterfaceToClass(pInterface[Index]);
        GC.KeepAlive(this);
    }

    public int Count
    {
        [SecuritySafeCritical]
        get
        {
            int count = pInterface.Count;
            GC.KeepAlive(this);
            return count;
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
        GC.SuppressFinalize(this);
        // Keeps this object reachable until SuppressFinalize has completed.
        GC.KeepAlive(this);
    }
}
