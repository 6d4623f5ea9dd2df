/*
 * Wraps a COM converter object in a managed class. Every public member forwards to the IConverter
 * held in pInterface and then calls GC.KeepAlive(this). COM interfaces it returns are wrapped
 * again through ConverterMarshaler, EngineWrapper or ConverterPropertyMarshaler, and
 * SettingManager arguments are unwrapped through SettingManagerUnwrapper before the call.
 * Dispose(true) or Dispose(false) releases the COM reference and sets pInterface to null, so no
 * forwarding member may be called afterwards. The DEBUG define keeps the Debug.Write call in
 * Finalize1 in the build.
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
public class Converter : RendaVanClass, IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal IConverter pInterface = null;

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
    internal Converter(object p)
    {
        strStack = null;
        // The cast throws InvalidCastException when p does not implement IConverter; a null p
        // passes the cast and leaves pInterface null.
        pInterface = (IConverter)p;
        CDebugObjects.Debug(this);
    }

    /// <summary>
    /// Release path for Dispose(true). The exception from the release is swallowed, so pInterface
    /// is cleared even when Marshal.ReleaseComObject fails, for example on an object that is not a
    /// COM object.
    /// </summary>
    [SecuritySafeCritical]
    private void Finalize0()
    {
        try
        {
            IConverter converter = pInterface;
            if (converter != null)
            {
                Marshal.ReleaseComObject(converter);
            }
        }
        catch (Exception)
        {
        }
        pInterface = null;
    }

    /// <summary>
    /// Release path for Dispose(false): the same as Finalize0, except that it first writes strStack
    /// to debug output when it is set. The constructor leaves strStack null.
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
            IConverter converter = pInterface;
            if (converter != null)
            {
                Marshal.ReleaseComObject(converter);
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
        // Converter does not implement IEnumerable, but this public GetEnumerator is enough for
        // foreach. Items come from a ConverterPropertyEnumerator built around the COM enumerator.
        ConverterPropertyEnumerator Result = new ConverterPropertyEnumerator(pInterface.GetEnumerator());
        // Keeps the wrapper reachable until the COM call has returned. Without it the collector
        // could treat this object as dead during the call, and a finalizer running Dispose(false)
        // could release pInterface mid-call. Every forwarding member ends with the same call.
        GC.KeepAlive(this);
        return Result;
    }

    /// <summary>
    /// IndexerName changes the indexer's metadata name from Item to Property, which leaves the name
    /// Item free for the Item method below.
    /// </summary>
    [IndexerName("Property")]
    public object this[string FullName]
    {
        [SecuritySafeCritical]
        get
        {
            // Returns the raw object from the COM indexer for FullName, whereas Item wraps its
            // result as a ConverterProperty.
            object result = pInterface[FullName];
            GC.KeepAlive(this);
            return result;
        }
        [SecuritySafeCritical]
        set
        {
            pInterface[FullName] = value;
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

    [SecuritySafeCritical]
    public void GetEngine(out Engine Engine)
    {
        // The COM Engine is wrapped by EngineWrapper.InterfaceToClass and handed back through the
        // out parameter.
        Engine = EngineWrapper.InterfaceToClass(pInterface.Engine);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void SetDefaults()
    {
        pInterface.SetDefaults();
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void LoadSettings([In] string FileName)
    {
        pInterface.LoadSettings(FileName);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void SaveSettings([In] string FileName)
    {
        pInterface.SaveSettings(FileName);
        GC.KeepAlive(this);
    }

    public bool Cloned
    {
        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            bool cloned = pInterface.Cloned;
            GC.KeepAlive(this);
            return cloned;
        }
    }

    [SecuritySafeCritical]
    public void GetParent(out Converter Parent)
    {
        Parent = ConverterMarshaler.InterfaceToClass(pInterface.Parent);
        GC.KeepAlive(this);
    }

    public CONV_FILEOPTIONS FileOption
    {
        [SecuritySafeCritical]
        get
        {
            CONV_FILEOPTIONS fileOption = pInterface.FileOption;
            GC.KeepAlive(this);
            return fileOption;
        }
        [SecuritySafeCritical]
        set
        {
            pInterface.FileOption = value;
            GC.KeepAlive(this);
        }
    }

    public CONV_FORMATLEVEL FormattingLevel
    {
        [SecuritySafeCritical]
        get
        {
            CONV_FORMATLEVEL formattingLevel = pInterface.FormattingLevel;
            GC.KeepAlive(this);
            return formattingLevel;
        }
        [SecuritySafeCritical]
        set
        {
            pInterface.FormattingLevel = value;
            GC.KeepAlive(this);
        }
    }

    [SecuritySafeCritical]
    public void Item([In] object Index, out ConverterProperty Item)
    {
        // Index reaches the COM Item as a plain object, so the COM side decides which values it
        // accepts. The result is wrapped as a ConverterProperty.
        Item = ConverterPropertyMarshaler.InterfaceToClass(pInterface.Item(Index));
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

    public string Extension
    {
        [SecuritySafeCritical]
        get
        {
            string extension = pInterface.Extension;
            GC.KeepAlive(this);
            return extension;
        }
    }

    [SecuritySafeCritical]
    public void CloneAt([In] SettingManager SettingManager, out Converter Result)
    {
        // The SettingManager wrapper is turned into its COM interface before the call, and the
        // returned COM converter is wrapped again by ConverterMarshaler.
        Result = ConverterMarshaler.InterfaceToClass(pInterface.CloneAt(SettingManagerUnwrapper.ClassToInterface(SettingManager)));
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void CopyTo([In] SettingManager SettingManager)
    {
        pInterface.CopyTo(SettingManagerUnwrapper.ClassToInterface(SettingManager));
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void CopyFrom([In] SettingManager SettingManager)
    {
        pInterface.CopyFrom(SettingManagerUnwrapper.ClassToInterface(SettingManager));
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void GetChildConverters(out string[] Names, out string[] SubPathes)
    {
        // The COM call fills both out arrays directly; no copy is made and their lengths are not
        // checked here.
        pInterface.GetChildConverters(out Names, out SubPathes);
        GC.KeepAlive(this);
    }

    [SecuritySafeCritical]
    public void SetChildConverters([In] string[] Names, [In] string[] SubPathes)
    {
        pInterface.SetChildConverters(Names, SubPathes);
        GC.KeepAlive(this);
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // disposing is true when called from Dispose(). When false, Finalize1 runs, the path that
        // also writes strStack.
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
        // SuppressFinalize after Dispose(true) keeps the collector from running a finalizer for an
        // object that is already released.
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}
