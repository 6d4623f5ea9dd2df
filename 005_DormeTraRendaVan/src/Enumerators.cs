/*
 * Wraps the DormeTra.RendaVan interface types in their managed classes, and unwraps them again,
 * for enumeration and for passing values back. Each enumerator class keeps an inner IEnumerator
 * and hands MoveNext and Reset straight to it. Each read of Current goes through a matching static
 * converter, whose ObjectToObject turns an instance of the interface into a new wrapper
 * (ISettingNode into SettingNode, for example) and returns any other value unchanged. A second
 * group of converters goes the other way: it turns a wrapper back into the pInterface it holds and
 * passes other values through. Disposing an enumerator releases the COM object behind the inner
 * enumerator when that enumerator is a custom-marshaler adapter.
 */
using System;
using System.Runtime.InteropServices;
using DormeTra.RendaVan;

/// <summary>
/// Gives the inner enumerator's items back as SettingNode wrappers. Position is kept only by pEnum,
/// so reading Current before MoveNext, or after MoveNext returns false, does whatever pEnum does
/// there.
/// </summary>
class SettingNodeEnumerator : System.Collections.IEnumerator, IDisposable
{
    /// <summary>
    /// The enumerator being wrapped. The constructor sets it, every member reads it, and nothing
    /// replaces it.
    /// </summary>
    System.Collections.IEnumerator pEnum;

    [System.Security.SecuritySafeCritical]
    public SettingNodeEnumerator(System.Collections.IEnumerator pEnumerator)
    {
        // The reference is stored as given, with no null check, so a null enumerator only throws
        // later, on the first MoveNext, Reset or Current.
        pEnum = pEnumerator;
    }

    public virtual object Current
    {
        [System.Security.SecuritySafeCritical]
        get
        {
            // The conversion runs on every read. Reading Current twice at one position gives two
            // different SettingNode objects around the same interface, and items that are not
            // ISettingNode come back as they are.
            object pCurrent = SettingNodeFactory.ObjectToObject(pEnum.Current);
            // Keeps this wrapper reachable until the inner call has returned, so the garbage
            // collector cannot treat it as dead while the call is still running.
            GC.KeepAlive(this);
            return pCurrent;
        }
    }

    [System.Security.SecuritySafeCritical]
    public virtual void Reset()
    {
        // Reset is left entirely to the inner enumerator, so whatever it does, including throwing,
        // reaches the caller directly.
        pEnum.Reset();
        GC.KeepAlive(this);
    }

    [System.Security.SecuritySafeCritical]
    public virtual bool MoveNext()
    {
        // The inner result is returned unchanged. No item is skipped, including those the
        // converter passes through without wrapping.
        bool pMove = pEnum.MoveNext();

        GC.KeepAlive(this);
        return pMove;
    }

    [System.Security.SecuritySafeCritical]
    void NotSupportedDispose()
    {
        // Only an enumerator that comes from a custom marshaler implements ICustomAdapter. For any
        // other enumerator the cast gives null and nothing is released.
        var pAdapter = pEnum as ICustomAdapter;

        if (pAdapter != null)
        {
            // GetUnderlyingObject returns the native object the adapter wraps, and
            // ReleaseComObject decrements its runtime-callable wrapper's reference count. The
            // enumerator should not be used after this.
            Marshal.ReleaseComObject(pAdapter.GetUnderlyingObject());
        }

        GC.KeepAlive(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
            NotSupportedDispose();
    }

    public void Dispose()
    {
        // The COM object is released first. SuppressFinalize then tells the runtime this instance
        // needs no finalization.
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}

/// <summary>
/// Used by SettingNodeEnumerator. ObjectToObject accepts any object, while InterfaceToClass takes
/// the interface type directly.
/// </summary>
class SettingNodeFactory
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        // The as cast gives null both for a null input and for an object of another type, and in
        // either case the original obj is returned below.
        ISettingNode pInterface = obj as ISettingNode;

        if (pInterface != null)
            return InterfaceToClass(pInterface);

        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static SettingNode InterfaceToClass(ISettingNode pInterface)
    {
        // Each call creates a new SettingNode and nothing is cached, so two calls with the same
        // interface give two different SettingNode instances.
        if (pInterface != null)
            return new SettingNode(pInterface);

        // A null interface maps to null rather than to a wrapper around nothing.
        return null;
    }
}
/// <summary>
/// Works like SettingNodeEnumerator, but RemovedLineFactory turns each item into a RemovedLine.
/// </summary>
class RemovedLineEnumerator : System.Collections.IEnumerator, IDisposable
{
    System.Collections.IEnumerator pEnum;

    [System.Security.SecuritySafeCritical]
    public RemovedLineEnumerator(System.Collections.IEnumerator pEnumerator)
    {
        pEnum = pEnumerator;
    }

    public virtual object Current
    {
        [System.Security.SecuritySafeCritical]
        get
        {
            // A new RemovedLine is built on each read. Items that are not IRemovedLine, including
            // null, come back unconverted.
            object pCurrent = RemovedLineFactory.ObjectToObject(pEnum.Current);
            GC.KeepAlive(this);
            return pCurrent;
        }
    }

    [System.Security.SecuritySafeCritical]
    public virtual void Reset()
    {
        pEnum.Reset();
        GC.KeepAlive(this);
    }

    [System.Security.SecuritySafeCritical]
    public virtual bool MoveNext()
    {
        bool pMove = pEnum.MoveNext();

        GC.KeepAlive(this);
        return pMove;
    }

    [System.Security.SecuritySafeCritical]
    void NotSupportedDispose()
    {
        var pAdapter = pEnum as ICustomAdapter;

        if (pAdapter != null)
        {
            // Releases the COM object behind a custom-marshaler adapter. Enumerators of any other
            // kind are left alone.
            Marshal.ReleaseComObject(pAdapter.GetUnderlyingObject());
        }

        GC.KeepAlive(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
            NotSupportedDispose();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}

class RemovedLineFactory
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        // Null input and objects that are not IRemovedLine both fall through to the return of obj
        // unchanged.
        IRemovedLine pInterface = obj as IRemovedLine;

        if (pInterface != null)
            return InterfaceToClass(pInterface);

        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static RemovedLine InterfaceToClass(IRemovedLine pInterface)
    {
        if (pInterface != null)
            return new RemovedLine(pInterface);

        return null;
    }
}
/// <summary>
/// Gives the inner items back as Link wrappers, built by LinkFactory each time Current is read.
/// </summary>
class LinkEnumerator : System.Collections.IEnumerator, IDisposable
{
    System.Collections.IEnumerator pEnum;

    [System.Security.SecuritySafeCritical]
    public LinkEnumerator(System.Collections.IEnumerator pEnumerator)
    {
        pEnum = pEnumerator;
    }

    public virtual object Current
    {
        [System.Security.SecuritySafeCritical]
        get
        {
            // Converts per read, so repeated reads of Current give distinct Link instances over
            // the same ILink.
            object pCurrent = LinkFactory.ObjectToObject(pEnum.Current);
            GC.KeepAlive(this);
            return pCurrent;
        }
    }

    [System.Security.SecuritySafeCritical]
    public virtual void Reset()
    {
        pEnum.Reset();
        GC.KeepAlive(this);
    }

    [System.Security.SecuritySafeCritical]
    public virtual bool MoveNext()
    {
        bool pMove = pEnum.MoveNext();

        GC.KeepAlive(this);
        return pMove;
    }

    [System.Security.SecuritySafeCritical]
    void NotSupportedDispose()
    {
        var pAdapter = pEnum as ICustomAdapter;

        if (pAdapter != null)
        {
            Marshal.ReleaseComObject(pAdapter.GetUnderlyingObject());
        }

        GC.KeepAlive(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
            NotSupportedDispose();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}

class LinkFactory
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        // Only ILink instances are wrapped, and every other value passes through as is.
        ILink pInterface = obj as ILink;

        if (pInterface != null)
            return InterfaceToClass(pInterface);

        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static Link InterfaceToClass(ILink pInterface)
    {
        if (pInterface != null)
            return new Link(pInterface);

        return null;
    }
}

/// <summary>
/// Used by FormTemplateLibraryEnumerator to turn IFormTemplateLibrary items into
/// FormTemplateLibrary wrappers. VariantConverter does the reverse.
/// </summary>
class FormTemplateLibraryConverter
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        IFormTemplateLibrary pInterface = obj as IFormTemplateLibrary;

        if (pInterface != null)
            return InterfaceToClass(pInterface);

        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static FormTemplateLibrary InterfaceToClass(IFormTemplateLibrary pInterface)
    {
        if (pInterface != null)
            return new FormTemplateLibrary(pInterface);

        return null;
    }
}
/// <summary>
/// Gives the inner items back as single MatchingFormTemplate wrappers, built by
/// MatchingFormTemplateConverter.
/// </summary>
class MatchingFormTemplatesEnumerator : System.Collections.IEnumerator, IDisposable
{
    System.Collections.IEnumerator pEnum;

    [System.Security.SecuritySafeCritical]
    public MatchingFormTemplatesEnumerator(System.Collections.IEnumerator pEnumerator)
    {
        pEnum = pEnumerator;
    }

    public virtual object Current
    {
        [System.Security.SecuritySafeCritical]
        get
        {
            // A new MatchingFormTemplate is built on each read. Items of other types are returned
            // unchanged.
            object pCurrent = MatchingFormTemplateConverter.ObjectToObject(pEnum.Current);
            GC.KeepAlive(this);
            return pCurrent;
        }
    }

    [System.Security.SecuritySafeCritical]
    public virtual void Reset()
    {
        pEnum.Reset();
        GC.KeepAlive(this);
    }

    [System.Security.SecuritySafeCritical]
    public virtual bool MoveNext()
    {
        bool pMove = pEnum.MoveNext();

        GC.KeepAlive(this);
        return pMove;
    }

    [System.Security.SecuritySafeCritical]
    void NotSupportedDispose()
    {
        var pAdapter = pEnum as ICustomAdapter;

        if (pAdapter != null)
        {
            Marshal.ReleaseComObject(pAdapter.GetUnderlyingObject());
        }

        GC.KeepAlive(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
            NotSupportedDispose();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}

class MatchingFormTemplateConverter
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        IMatchingFormTemplate pInterface = obj as IMatchingFormTemplate;

        if (pInterface != null)
            return InterfaceToClass(pInterface);

        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static MatchingFormTemplate InterfaceToClass(IMatchingFormTemplate pInterface)
    {
        if (pInterface != null)
            return new MatchingFormTemplate(pInterface);

        return null;
    }
}
/// <summary>
/// Gives the inner items back as FormTemplate wrappers, built by FormTemplateConverter on each read
/// of Current.
/// </summary>
class FormTemplateEnumerator : System.Collections.IEnumerator, IDisposable
{
    System.Collections.IEnumerator pEnum;

    [System.Security.SecuritySafeCritical]
    public FormTemplateEnumerator(System.Collections.IEnumerator pEnumerator)
    {
        pEnum = pEnumerator;
    }

    public virtual object Current
    {
        [System.Security.SecuritySafeCritical]
        get
        {
            object pCurrent = FormTemplateConverter.ObjectToObject(pEnum.Current);
            GC.KeepAlive(this);
            return pCurrent;
        }
    }

    [System.Security.SecuritySafeCritical]
    public virtual void Reset()
    {
        pEnum.Reset();
        GC.KeepAlive(this);
    }

    [System.Security.SecuritySafeCritical]
    public virtual bool MoveNext()
    {
        bool pMove = pEnum.MoveNext();

        GC.KeepAlive(this);
        return pMove;
    }

    [System.Security.SecuritySafeCritical]
    void NotSupportedDispose()
    {
        var pAdapter = pEnum as ICustomAdapter;

        if (pAdapter != null)
        {
            Marshal.ReleaseComObject(pAdapter.GetUnderlyingObject());
        }

        GC.KeepAlive(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
            NotSupportedDispose();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}

class FormTemplateConverter
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        // IFormTemplate items become new FormTemplate objects, and anything else is returned
        // untouched.
        IFormTemplate pInterface = obj as IFormTemplate;

        if (pInterface != null)
            return InterfaceToClass(pInterface);

        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static FormTemplate InterfaceToClass(IFormTemplate pInterface)
    {
        if (pInterface != null)
            return new FormTemplate(pInterface);

        return null;
    }
}

/// <summary>
/// Reverse direction: a FormTemplate becomes the IFormTemplate it wraps, and any other value, such
/// as an int, comes back as is. One object parameter can therefore take either kind.
/// </summary>
class IndexOrTemplateConverter
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        FormTemplate pClass = obj as FormTemplate;

        if (pClass != null)
            return ClassToInterface(pClass);

        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static IFormTemplate ClassToInterface(FormTemplate pClass)
    {
        // Returns what the wrapper's pInterface holds rather than making a new object, so calls
        // through the result reach the same interface the wrapper uses.
        if (pClass != null)
            return pClass.pInterface;

        return null;
    }
}

/// <summary>
/// Has only the interface-to-wrapper direction, with no entry point that accepts any object.
/// </summary>
class MatchingFormTemplatesConverter
{
    [System.Security.SecuritySafeCritical]
    public static MatchingFormTemplates InterfaceToClass(IMatchingFormTemplates pInterface)
    {
        // A new MatchingFormTemplates is built per call, and a null interface gives null.
        if (pInterface != null)
            return new MatchingFormTemplates(pInterface);

        return null;
    }
}

/// <summary>
/// Gives the inner items back as FormTemplateLibrary wrappers via FormTemplateLibraryConverter.
/// Disposal releases the COM object behind an adapter, as in the other enumerators.
/// </summary>
class FormTemplateLibraryEnumerator : System.Collections.IEnumerator, IDisposable
{
    System.Collections.IEnumerator pEnum;

    [System.Security.SecuritySafeCritical]
    public FormTemplateLibraryEnumerator(System.Collections.IEnumerator pEnumerator)
    {
        pEnum = pEnumerator;
    }

    public virtual object Current
    {
        [System.Security.SecuritySafeCritical]
        get
        {
            object pCurrent = FormTemplateLibraryConverter.ObjectToObject(pEnum.Current);
            GC.KeepAlive(this);
            return pCurrent;
        }
    }

    [System.Security.SecuritySafeCritical]
    public virtual void Reset()
    {
        pEnum.Reset();
        GC.KeepAlive(this);
    }

    [System.Security.SecuritySafeCritical]
    public virtual bool MoveNext()
    {
        bool pMove = pEnum.MoveNext();

        GC.KeepAlive(this);
        return pMove;
    }

    [System.Security.SecuritySafeCritical]
    void NotSupportedDispose()
    {
        var pAdapter = pEnum as ICustomAdapter;

        if (pAdapter != null)
        {
            Marshal.ReleaseComObject(pAdapter.GetUnderlyingObject());
        }

        GC.KeepAlive(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
            NotSupportedDispose();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}

/// <summary>
/// Turns a FormTemplateLibrary back into its IFormTemplateLibrary and passes every other value
/// through, including null.
/// </summary>
class VariantConverter
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        FormTemplateLibrary pClass = obj as FormTemplateLibrary;

        if (pClass != null)
            return ClassToInterface(pClass);

        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static IFormTemplateLibrary ClassToInterface(FormTemplateLibrary pClass)
    {
        if (pClass != null)
            return pClass.pInterface;

        return null;
    }
}

/// <summary>
/// Used by ProjectEnumerator to wrap IDocumentClassifierProject items. ObjectMarshaller does the
/// reverse.
/// </summary>
class DocumentClassifierProjectWrapper
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        IDocumentClassifierProject pInterface = obj as IDocumentClassifierProject;

        if (pInterface != null)
            return InterfaceToClass(pInterface);

        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static DocumentClassifierProject InterfaceToClass(IDocumentClassifierProject pInterface)
    {
        if (pInterface != null)
            return new DocumentClassifierProject(pInterface);

        return null;
    }
}

/// <summary>
/// Used by ComEnumeratorWrapper to wrap IDocumentClassifierClass items. ComObjectConverter does the
/// reverse.
/// </summary>
class DocumentClassifierClassMapper
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        IDocumentClassifierClass pInterface = obj as IDocumentClassifierClass;

        if (pInterface != null)
            return InterfaceToClass(pInterface);

        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static DocumentClassifierClass InterfaceToClass(IDocumentClassifierClass pInterface)
    {
        if (pInterface != null)
            return new DocumentClassifierClass(pInterface);

        return null;
    }
}

/// <summary>
/// Turns a DocumentClassifierClass back into its IDocumentClassifierClass, and other values pass
/// through unchanged.
/// </summary>
class ComObjectConverter
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        DocumentClassifierClass pClass = obj as DocumentClassifierClass;

        if (pClass != null)
            return ClassToInterface(pClass);

        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static IDocumentClassifierClass ClassToInterface(DocumentClassifierClass pClass)
    {
        if (pClass != null)
            return pClass.pInterface;

        return null;
    }
}
/// <summary>
/// Gives the inner items back as DocumentClassifierDocument wrappers, built by
/// DocumentClassifierDocumentConverter on every read of Current.
/// </summary>
class DocumentClassifierEnumerator : System.Collections.IEnumerator, IDisposable
{
    System.Collections.IEnumerator pEnum;

    [System.Security.SecuritySafeCritical]
    public DocumentClassifierEnumerator(System.Collections.IEnumerator pEnumerator)
    {
        pEnum = pEnumerator;
    }

    public virtual object Current
    {
        [System.Security.SecuritySafeCritical]
        get
        {
            object pCurrent = DocumentClassifierDocumentConverter.ObjectToObject(pEnum.Current);
            GC.KeepAlive(this);
            return pCurrent;
        }
    }

    [System.Security.SecuritySafeCritical]
    public virtual void Reset()
    {
        pEnum.Reset();
        GC.KeepAlive(this);
    }

    [System.Security.SecuritySafeCritical]
    public virtual bool MoveNext()
    {
        bool pMove = pEnum.MoveNext();

        GC.KeepAlive(this);
        return pMove;
    }

    [System.Security.SecuritySafeCritical]
    void NotSupportedDispose()
    {
        var pAdapter = pEnum as ICustomAdapter;

        if (pAdapter != null)
        {
            Marshal.ReleaseComObject(pAdapter.GetUnderlyingObject());
        }

        GC.KeepAlive(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
            NotSupportedDispose();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}

/// <summary>
/// IDocumentClassifierDocument items become new DocumentClassifierDocument objects, and other
/// values are returned as given.
/// </summary>
class DocumentClassifierDocumentConverter
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        IDocumentClassifierDocument pInterface = obj as IDocumentClassifierDocument;

        if (pInterface != null)
            return InterfaceToClass(pInterface);

        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static DocumentClassifierDocument InterfaceToClass(IDocumentClassifierDocument pInterface)
    {
        if (pInterface != null)
            return new DocumentClassifierDocument(pInterface);

        return null;
    }
}

/// <summary>
/// Turns a DocumentClassifierDocument into its IDocumentClassifierDocument, and any other value,
/// such as an int, passes through.
/// </summary>
class IndexOrDocumentConverter
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        DocumentClassifierDocument pClass = obj as DocumentClassifierDocument;

        if (pClass != null)
            return ClassToInterface(pClass);

        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static IDocumentClassifierDocument ClassToInterface(DocumentClassifierDocument pClass)
    {
        if (pClass != null)
            return pClass.pInterface;

        return null;
    }
}
/// <summary>
/// Items come out as DocumentClassifierClass wrappers, converted by DocumentClassifierClassMapper.
/// MoveNext, Reset and disposal behave as in the other enumerators here.
/// </summary>
class ComEnumeratorWrapper : System.Collections.IEnumerator, IDisposable
{
    System.Collections.IEnumerator pEnum;

    [System.Security.SecuritySafeCritical]
    public ComEnumeratorWrapper(System.Collections.IEnumerator pEnumerator)
    {
        pEnum = pEnumerator;
    }

    public virtual object Current
    {
        [System.Security.SecuritySafeCritical]
        get
        {
            object pCurrent = DocumentClassifierClassMapper.ObjectToObject(pEnum.Current);
            GC.KeepAlive(this);
            return pCurrent;
        }
    }

    [System.Security.SecuritySafeCritical]
    public virtual void Reset()
    {
        pEnum.Reset();
        GC.KeepAlive(this);
    }

    [System.Security.SecuritySafeCritical]
    public virtual bool MoveNext()
    {
        bool pMove = pEnum.MoveNext();

        GC.KeepAlive(this);
        return pMove;
    }

    [System.Security.SecuritySafeCritical]
    void NotSupportedDispose()
    {
        var pAdapter = pEnum as ICustomAdapter;

        if (pAdapter != null)
        {
            Marshal.ReleaseComObject(pAdapter.GetUnderlyingObject());
        }

        GC.KeepAlive(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
            NotSupportedDispose();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}
/// <summary>
/// Items come out as DocumentClassifierProject wrappers, converted by
/// DocumentClassifierProjectWrapper on each read.
/// </summary>
class ProjectEnumerator : System.Collections.IEnumerator, IDisposable
{
    System.Collections.IEnumerator pEnum;

    [System.Security.SecuritySafeCritical]
    public ProjectEnumerator(System.Collections.IEnumerator pEnumerator)
    {
        pEnum = pEnumerator;
    }

    public virtual object Current
    {
        [System.Security.SecuritySafeCritical]
        get
        {
            object pCurrent = DocumentClassifierProjectWrapper.ObjectToObject(pEnum.Current);
            GC.KeepAlive(this);
            return pCurrent;
        }
    }

    [System.Security.SecuritySafeCritical]
    public virtual void Reset()
    {
        pEnum.Reset();
        GC.KeepAlive(this);
    }

    [System.Security.SecuritySafeCritical]
    public virtual bool MoveNext()
    {
        bool pMove = pEnum.MoveNext();

        GC.KeepAlive(this);
        return pMove;
    }

    [System.Security.SecuritySafeCritical]
    void NotSupportedDispose()
    {
        var pAdapter = pEnum as ICustomAdapter;

        if (pAdapter != null)
        {
            // Releases the COM object behind the adapter's underlying object. After Dispose the
            // enumerator should not be used again.
            Marshal.ReleaseComObject(pAdapter.GetUnderlyingObject());
        }

        GC.KeepAlive(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
            NotSupportedDispose();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}

/// <summary>
/// Turns a DocumentClassifierProject back into its IDocumentClassifierProject, and other values,
/// including null, pass through unchanged.
/// </summary>
class ObjectMarshaller
{
    [System.Security.SecuritySafeCritical]
    public static object ObjectToObject(object obj)
    {
        DocumentClassifierProject pClass = obj as DocumentClassifierProject;

        if (pClass != null)
            return ClassToInterface(pClass);

        return obj;
    }

    [System.Security.SecuritySafeCritical]
    public static IDocumentClassifierProject ClassToInterface(DocumentClassifierProject pClass)
    {
        if (pClass != null)
            return pClass.pInterface;

        return null;
    }
}
