/*
 * Wraps one COM converter property, which also acts as a collection. Besides Value and the
 * descriptive getters, it offers Count, GetItem and GetEnumerator over child ConverterProperty
 * objects, and GetEnumValues wraps the property's enum value list. Every member forwards to the
 * IConverterProperty in pInterface and then calls GC.KeepAlive(this), so the wrapper cannot be
 * collected during the COM call. Dispose releases that reference and sets pInterface to null.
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
public class ConverterProperty : RendaVanClass, IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal IConverterProperty pInterface = null;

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
    internal ConverterProperty(object p)
    {
        strStack = null;
        // The cast throws InvalidCastException when p is not an IConverterProperty; a null p
        // passes and leaves pInterface null.
        pInterface = (IConverterProperty)p;
        CDebugObjects.Debug(this);
    }

    [SecuritySafeCritical]
    private void Finalize0()
    {
        try
        {
            IConverterProperty converterProperty = pInterface;
            if (converterProperty != null)
            {
                Marshal.ReleaseComObject(converterProperty);
            }
        }
        catch (Exception)
        {
        }
        pInterface = null;
    }

    /// <summary>
    /// The Dispose(false) path. It writes strStack to debug output when set, then releases the COM
    /// reference the same way Finalize0 does, swallowing any release exception.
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
            IConverterProperty converterProperty = pInterface;
            if (converterProperty != null)
            {
                Marshal.ReleaseComObject(converterProperty);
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
        // Children are enumerated with ConverterPropertyEnumerator, the same enumerator type
        // Converter uses for its own properties.
        ConverterPropertyEnumerator Result = new ConverterPropertyEnumerator(pInterface.GetEnumerator());
        GC.KeepAlive(this);
        return Result;
    }

    public object Value
    {
        [SecuritySafeCritical]
        get
        {
            // Value is passed through as object in both directions. Its runtime type is whatever
            // the COM side returns, and it is not checked against Type here.
            object value = pInterface.Value;
            GC.KeepAlive(this);
            return value;
        }
        [SecuritySafeCritical]
        set
        {
            // The assigned object goes to the COM side unchanged; any rejection of it comes from
            // that call.
            pInterface.Value = value;
            GC.KeepAlive(this);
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

    public string FullName
    {
        [SecuritySafeCritical]
        get
        {
            string fullName = pInterface.FullName;
            GC.KeepAlive(this);
            return fullName;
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

    public PROPERTYTYPE Type
    {
        [SecuritySafeCritical]
        get
        {
            PROPERTYTYPE type = pInterface.Type;
            GC.KeepAlive(this);
            return type;
        }
    }

    [SecuritySafeCritical]
    public void GetEnumValues(out ConverterEnumValues EnumValues)
    {
        // The EnumValues interface from COM is wrapped by ConverterEnumValuesMarshaler and
        // returned through the out parameter.
        EnumValues = ConverterEnumValuesMarshaler.InterfaceToClass(pInterface.EnumValues);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void GetItem(object Index, out ConverterProperty Item)
    {
        // Index reaches the COM indexer as a plain object, and the child it returns is wrapped as
        // another ConverterProperty.
        Item = ConverterPropertyMarshaler.InterfaceToClass(pInterface[Index]);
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

    public bool Visible
    {
        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            bool visible = pInterface.Visible;
            GC.KeepAlive(this);
            return visible;
        }
    }

    public PROPERTYCATEGORY Category
    {
        [SecuritySafeCritical]
        get
        {
            PROPERTYCATEGORY category = pInterface.Category;
            GC.KeepAlive(this);
            return category;
        }
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // True from Dispose(). False selects Finalize1, which adds the strStack output before
        // releasing.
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
        // Prevents a finalizer from running for a property whose COM reference is already
        // released.
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}
