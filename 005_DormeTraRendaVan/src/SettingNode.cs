/*
 * Wraps one native ISettingNode that both holds values and contains child nodes. Value access
 * through GetValue, SetValue, DefaultValue and SetToDefaultAt takes an Index, which several
 * members default to -1. Child access through GetItem, GetEnumerator and the Add methods returns
 * further SettingNode wrappers built by SettingNodeFactory or SettingNodeEnumerator. DeleteSetting
 * and SetToDefault act on the native node directly, and nothing is cached, so every property read
 * reflects the native state at that moment. Dispose releases the single pInterface reference and
 * sets it to null.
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
    // SettingNode Coclass Wrapper Class
    public class SettingNode: RendaVanClass, IDisposable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        internal ISettingNode pInterface;
        [EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal override object RendaVanInterface { [SecuritySafeCritical] get { return pInterface; } }
        [SecuritySafeCritical]
        internal SettingNode(object p)
        {
            strStack = null;
            pInterface = (ISettingNode)p;
            CDebugObjects.Debug(this);
        }
        [SecuritySafeCritical]
        private void ReleaseInterface()
        {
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
        public string Name { [SecuritySafeCritical] get { string ReturnValue = pInterface.Name;
                GC.KeepAlive(this); return ReturnValue; } }
        /// <summary>
        /// Name and FullName are separate native reads; the wrapper does not build one from the
        /// other.
        /// </summary>
        public string FullName { [SecuritySafeCritical] get { string ReturnValue = pInterface.FullName; GC.KeepAlive(this); return ReturnValue; } }
        /// <summary>
        /// HasSetting is read from the native node, not inferred from Count or Type.
        /// </summary>
        public bool HasSetting { [return: MarshalAs(UnmanagedType.U1)]
            [SecuritySafeCritical]
            get { bool ReturnValue = pInterface.HasSetting; GC.KeepAlive(this); return ReturnValue; } }
        /// <summary>
        /// The STSTYPES value is passed through without conversion.
        /// </summary>
        public STSTYPES Type { [SecuritySafeCritical]
            get { STSTYPES ReturnValue = pInterface.Type; GC.KeepAlive(this); return ReturnValue; } }
        public int ArraySize { [SecuritySafeCritical]
            get { int ReturnValue = pInterface.ArraySize; GC.KeepAlive(this); return ReturnValue; } }
        [SecuritySafeCritical]
        public object DefaultValue([In, Optional, DefaultParameterValue(-1)]int Index)
        {
            // When Index is omitted, -1 is forwarded unchanged. The wrapper does not check Index
            // against ArraySize.
            object ReturnValue = pInterface.DefaultValue(Index); GC.KeepAlive(this); return ReturnValue;
        }
        [SecuritySafeCritical]
        public void SetValue([In]int Index, [In]object Value)
        {
            // Unlike GetValue, Index has no default here, so every write names its index
            // explicitly.
            pInterface.SetValue(Index, Value); GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public object GetValue([In, Optional, DefaultParameterValue(-1)]int Index)
        {
            object ReturnValue = pInterface.GetValue(Index); GC.KeepAlive(this); return ReturnValue;
        }
        /// <summary>
        /// SymbolicValue is read-only; the wrapper has no setter for it.
        /// </summary>
        public string SymbolicValue { [SecuritySafeCritical] get { string ReturnValue = pInterface.SymbolicValue; GC.KeepAlive(this); return ReturnValue; } }
        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsFlagSet([In]STSAPICONSTANTS Flag)
        {
            // Flag is the same STSAPICONSTANTS type that SettingManager's Add methods take for
            // their Flags argument.
            bool ReturnValue = pInterface.IsFlagSet(Flag); GC.KeepAlive(this); return ReturnValue;
        }
        [SecuritySafeCritical]
        public IEnumerator GetEnumerator()
        {
            // Children are enumerated with the same SettingNodeEnumerator that SettingManager
            // uses, so top-level and nested nodes come back as the same wrapper type.
            SettingNodeEnumerator ReturnValue = new SettingNodeEnumerator(pInterface.GetEnumerator()); GC.KeepAlive(this); return ReturnValue;
        }
        public int Count { [SecuritySafeCritical]
            get { int ReturnValue = pInterface.Count; GC.KeepAlive(this); return ReturnValue; } }
        [SecuritySafeCritical]
        public void GetItem(object Item, out SettingNode SettingNode)
        {
            // Item is untyped and goes straight to the native indexer, with no check in the
            // wrapper.
            SettingNode = SettingNodeFactory.InterfaceToClass(pInterface[Item]); GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void Save([In]string FileName, [In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)]bool Full, [In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)]bool Append)
        {
            pInterface.Save(FileName, Full, Append); GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void SetToDefault([In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)]bool Recursive)
        {
            // Recursive defaults to false when omitted and is passed to the native node as given.
            pInterface.SetToDefault(Recursive); GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void SetToDefaultAt([In]int Index)
        {
            // Index has no default value here, unlike GetValue and DefaultValue.
            pInterface.SetToDefaultAt(Index); GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void AddBasicSetting([In]string Name, [In]object DefaultValue, [In, Optional, DefaultParameterValue(0)]int Flags, out SettingNode SettingNode)
        {
            // Flags is a plain int with default 0, whereas SettingManager's version takes
            // STSAPICONSTANTS. Passing an STSAPICONSTANTS value here needs an explicit cast to
            // int.
            SettingNode = SettingNodeFactory.InterfaceToClass(pInterface.AddBasicSetting(Name, DefaultValue, Flags)); GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void AddArraySetting([In]string Name, [In]object DefaultValues, [In, Optional, DefaultParameterValue(0)]int Flags, out SettingNode SettingNode)
        {
            SettingNode = SettingNodeFactory.InterfaceToClass(pInterface.AddArraySetting(Name, DefaultValues, Flags)); GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void AddEnumSetting([In]string Name, [In]int DefaultValue, [In]object EnumValues, [In]object EnumNames, [In, Optional, DefaultParameterValue(0)]int Flags, out SettingNode SettingNode)
        {
            SettingNode = SettingNodeFactory.InterfaceToClass(pInterface.AddEnumSetting(Name, DefaultValue, EnumValues, EnumNames, Flags)); GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void DeleteSetting([In]string Name, [In, Optional, DefaultParameterValue(false), MarshalAs(UnmanagedType.U1)]bool Recursive)
        {
            // Recursive defaults to false when omitted.
            pInterface.DeleteSetting(Name, Recursive); GC.KeepAlive(this);
        }
        [SecuritySafeCritical]
        public void GetEnumInfo(out object EnumValues, out object EnumNames)
        {
            // Both outputs come back as untyped objects from a single native call, and the wrapper
            // neither converts nor pairs them.
            pInterface.GetEnumInfo(out EnumValues, out EnumNames); GC.KeepAlive(this);
        }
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
            // Keeps this instance reachable until Dispose has finished, even if the caller drops
            // its last reference during the call.
            GC.KeepAlive(this);
        }
    }
}
