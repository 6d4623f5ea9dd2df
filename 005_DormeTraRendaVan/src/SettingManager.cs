/*
 * Wraps a native ISettingManager that reads and writes settings by FullName and an optional index.
 * Value calls such as GetSettingValue, SetSettingValue and DefaultSettingValue pass straight
 * through. Calls that yield objects route them through converters: SettingNodeFactory for nodes,
 * SettingManagerWrapper for Clone, and DocumentWrapper and EngineWrapper for the related objects.
 * Save and Load hand a file name to the native object. CopySetting unwraps the target manager to
 * its native interface before the call. Every member goes through pInterface, so any call after
 * Dispose throws NullReferenceException.
 */
#define DEBUG
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
namespace DormeTra.RendaVan
{
    // SettingManager Coclass Wrapper Class
    public class SettingManager: RendaVanClass, IDisposable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal ISettingManager pInterface;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal override object RendaVanInterface { [SecuritySafeCritical] get { return pInterface; } }
        [SecuritySafeCritical]
        internal SettingManager(object p)
        {
            strStack = null;
            pInterface = (ISettingManager)p;
            CDebugObjects.Debug(this);
        }
        [SecuritySafeCritical]
        private void ReleaseInterface()
        {
            try
            {
                if (pInterface != null)
                {
                    // Decrements the runtime callable wrapper's reference count. The native object
                    // itself goes away only when every holder has released it.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pInterface);
                }
            }
            catch (Exception e)
            {
            }
            pInterface = null;
        }
        [SecuritySafeCritical]
        private void ReleaseInterfaceAndTrace()
        {
            if (strStack != null)
            {
                Debug.Write(strStack);
            }
            try
            {
                if (pInterface != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(pInterface);
                }
            }
            catch (Exception e)
            {
            }
            pInterface = null;
        }
        [SecuritySafeCritical]
        public IEnumerator GetEnumerator()
        {
            // Enumeration yields wrapped nodes through SettingNodeEnumerator. Count is read
            // separately from the native object on each access.
            SettingNodeEnumerator ReturnValue = new SettingNodeEnumerator(pInterface.GetEnumerator()); GC.KeepAlive(this); return ReturnValue;
        }
        public int Count { [SecuritySafeCritical]
            get { int ReturnValue = pInterface.Count; GC.KeepAlive(this); return ReturnValue; } }
        [SecuritySafeCritical]
        public void GetItem(object Item, out SettingNode SettingNode)
        {
            // Item is passed as an untyped object to the native indexer, and this wrapper does no
            // type or range check.
            SettingNode = SettingNodeFactory.InterfaceToClass(pInterface[Item]); GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void SetSettingValue([In]string FullName, [In]int Index, [In]object SettingValue)
        {
            // Index is required here. In GetSettingValue, leaving it out passes -1.
            pInterface.SetSettingValue(FullName, Index, SettingValue); GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public object GetSettingValue([In]string FullName, [In, Optional, DefaultParameterValue(-1)]int Index)
        {
            // When Index is omitted, -1 is forwarded unchanged; the wrapper gives that value no
            // meaning of its own.
            object ReturnValue = pInterface.GetSettingValue(FullName, Index); GC.KeepAlive(this); return ReturnValue;
        }
        [SecuritySafeCritical]
        public void GetEngine(out Engine Engine)
        {
            Engine = EngineWrapper.InterfaceToClass(pInterface.Engine); GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void Save([In]string FileName, [In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)]bool Full, [In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)]bool Append)
        {
            // Full and Append both default to false when omitted.
            pInterface.Save(FileName, Full, Append); GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void Load([In]string FileName)
        {
            pInterface.Load(FileName); GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void SetDefaults()
        {
            pInterface.SetDefaults(); GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void AddBasicSetting([In]string FullName, [In]object DefaultValue, [In, Optional, DefaultParameterValue((STSAPICONSTANTS)0)]STSAPICONSTANTS Flags, out SettingNode SettingNode)
        {
            // Flags defaults to the STSAPICONSTANTS value 0. SettingNode's own Add methods take a
            // plain int instead.
            SettingNode = SettingNodeFactory.InterfaceToClass(pInterface.AddBasicSetting(FullName, DefaultValue, Flags)); GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void AddArraySetting([In]string FullName, [In]object DefaultValues, [In, Optional, DefaultParameterValue((STSAPICONSTANTS)0)]STSAPICONSTANTS Flags, out SettingNode SettingNode)
        {
            SettingNode = SettingNodeFactory.InterfaceToClass(pInterface.AddArraySetting(FullName, DefaultValues, Flags)); GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void AddEnumSetting([In]string FullName, [In]int DefaultValue, [In]object EnumValues, [In]object EnumNames, [In, Optional, DefaultParameterValue((STSAPICONSTANTS)0)]STSAPICONSTANTS Flags, out SettingNode SettingNode)
        {
            // EnumValues and EnumNames are untyped objects passed through as given, while
            // DefaultValue is a typed int.
            SettingNode = SettingNodeFactory.InterfaceToClass(pInterface.AddEnumSetting(FullName, DefaultValue, EnumValues, EnumNames, Flags)); GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void DeleteSetting([In]string FullName, [In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)]bool Recursive)
        {
            // Recursive defaults to false when omitted.
            pInterface.DeleteSetting(FullName, Recursive); GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void Clone(out SettingManager SettingManager)
        {
            // The native clone is converted through SettingManagerWrapper and returned through the
            // out parameter. This manager keeps no reference to it.
            SettingManager = SettingManagerWrapper.InterfaceToClass(pInterface.Clone()); GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public object DefaultSettingValue([In]string FullName, [In, Optional, DefaultParameterValue(-1)]int Index)
        {
            // Reads the default for FullName. Index again defaults to -1, as in GetSettingValue.
            object ReturnValue = pInterface.DefaultSettingValue(FullName, Index); GC.KeepAlive(this); return ReturnValue;
        }
        [SecuritySafeCritical]
        public void CopySetting([In]string FullName, [In]SettingManager CopyTo, [In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)]bool Recursive)
        {
            // CopyTo is unwrapped to its native interface before the call, so the copy runs
            // between the two native managers.
            pInterface.CopySetting(FullName, SettingManagerUnwrapper.ClassToInterface(CopyTo), Recursive); GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void GetDocument(out Document Document)
        {
            Document = DocumentWrapper.InterfaceToClass(pInterface.Document); GC.KeepAlive(this);
        }
        /// <summary>
        /// Profile has a setter but no getter, so the current profile cannot be read back through
        /// this wrapper.
        /// </summary>
        public string Profile { [SecuritySafeCritical] set { pInterface.Profile = value; GC.KeepAlive(this); } }
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseInterface();
            }
            else
            {
                ReleaseInterfaceAndTrace();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
