using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    /// <summary>
    /// Interface implementation that handles reference counting and assembling v-tables.
    /// </summary>
    [Guid("00000000-0000-0000-C000-000000000046")]
    internal abstract class NativeInterface< Managed>
    {
        // references to prevent garbage collection of delegates.
        static HashSet< object> references = new HashSet<object>();
        /// <summary>
        /// Holds the managed implementation until the final Release. OnFinalRelease then resets it
        /// to default, so it must not be read after the count reaches 0.
        /// </summary>
        public Managed managedobject;

        // interface implementation pointers
        IntPtr pThis;
        /// <summary>
        /// The table built by CreateInterface, allocated with AllocHGlobal. It is freed exactly
        /// once, in OnFinalRelease.
        /// </summary>
        IntPtr pVTable;

        // Normally accounted for by the Interface class, where PowerBuilder calls these directly.
        Delegate delegateAddRef;
        Delegate delegateRelease;
        /// <summary>
        /// These delegate fields keep the per-instance thunks alive. If they were collected, the
        /// addresses written into the table would point to freed code.
        /// </summary>
        Delegate delegateQueryInterface;

        /// <summary>
        /// When overridden in a derived class, requests pointers to other 
        /// interfaces on a given object through the <see cref="Guid"/> 
        /// that identifies the interface.
        /// </summary>
        /// <param name="ptr">Instance pointer on which this call occurs.</param>
        /// <param name="guid">The Interface Identifier (IID) of the requested interface.</param>
        /// <param name="pvObject">
        /// When this method returns, contains interface pointer requested by iid. 
        /// You must use this value as returned. 
        /// </param>
        /// <returns>If the interface is supported by this object, 
        /// return <see cref="User.S_OK"/>; 
        /// otherwise return <see cref="User.E_NOINTERFACE"/></returns>
        public abstract int QueryInterface(
            [In]IntPtr ptr,
            [In]ref Guid guid,
            out IntPtr pvObject);

        /// <summary>
        /// Constructs an instance of the <see cref="NativeInterface{Managed}"/> class and actually
        /// hooks it up to the instance of the implementing class.
        /// </summary>
        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public NativeInterface(Managed managed)
        {
            // The count starts at 1 for the reference the creator holds. The first Release
            // therefore frees the object unless AddRef was called.
            refcount = 1;
            this.managedobject = managed;
            lock (references)
            {
                // The static set roots this object, and through it the delegates, so the collector
                // cannot reclaim them while native code still holds pThis. Only OnFinalRelease
                // removes the entry, and the lock is there because native calls may arrive on any
                // thread.
                references.Add(this);
            }
        }
        uint refcount;
        /// <summary>
        /// Gets instance pointer.
        /// </summary>
        public IntPtr Interface { get { return pThis; } }
        /// <summary>
        /// Implements IUnknown::AddRef - increments reference count. 
        /// </summary>
        /// <param name="ptr">Instance pointer on which this call occurs.</param>
        /// <returns>the new value of the object's reference count</returns>
        public uint AddRef(
            [In]IntPtr ptr)
        {
            // AddRef and Release both lock on this instance, so concurrent native calls cannot
            // lose an update to the count.
            lock (this)
            {
                refcount++;
                return refcount;
            }
        }
        /// <summary>
        /// Implements IUnknown::Release - decrements reference count, 
        /// calls OnFinalRelease in the case where the reference count reaches 0.
        /// </summary>
        /// <param name="ptr">Instance pointer on which this call occurs.</param>
        /// <returns>the new value of the object's reference count</returns>
        public uint Release(
            [In]IntPtr ptr)
        {
            lock (this)
            {
                // At 0 the count stays at 0, so extra Release calls never wrap the unsigned value
                // to uint.MaxValue and never free the memory a second time.
                if (refcount > 0)
                {
                    refcount--;
                    if (refcount == 0)
                    {
                        // Runs while the instance lock is held, so no AddRef can get in between
                        // the count reaching 0 and the memory being freed.
                        OnFinalRelease();
                    }
                }
                return refcount;
            }
        }
        /// <summary>
        /// Releases the instance of this class.
        /// </summary>
        public virtual void OnFinalRelease()
        {
            lock (this)
            {
                // Both native blocks are freed and the pointers cleared. pThis and pVTable are
                // zero afterwards, so a repeated call frees nothing.
                this.managedobject = default(Managed);
                lock (references)
                {
                    references.Remove(this);
                }
                if (pVTable != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pVTable);
                    pVTable = IntPtr.Zero;
                }
                if (pThis != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pThis);
                    pThis = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Creates a v-table for a <see cref="NativeInterface{Managed}"/>-derived class.
        /// </summary>
        /// <typeparam name="T">Type of v-table</typeparam>
        /// <param name="t">IVTable-derived instance containing version-specific delegates.</param>
        public void CreateInterface<T>(
            T t)
            where T : IVTable
        {
            // The delegates are bound to this instance's methods. The pointer passed in by native
            // callers is ignored, and the calls act on this object's own count.
            delegateQueryInterface= new Native.QueryInterfaceDelegate(this.QueryInterface);
            delegateAddRef= new Native.AddRefReleaseDelegate(this.AddRef);
            delegateRelease = new Native.AddRefReleaseDelegate(this.Release);
            
            t.SetQueryInterface(
                Marshal.GetFunctionPointerForDelegate(
                delegateQueryInterface));

            t.SetAddRef(
                Marshal.GetFunctionPointerForDelegate(delegateAddRef));

            t.SetRelease(
                Marshal.GetFunctionPointerForDelegate(
                delegateRelease));

            // The IDispatch slots share Native's static stubs, which return E_NOTIMPL. Only the
            // IUnknown slots are specific to this object.
            t.SetGetTypeInfoCount(Native.pGetTypeInfoCount);
            t.SetGetTypeInfo(Native.pGetTypeInfo);
            t.SetGetIDsOfNames(Native.pGetIDsOfNames);
            t.SetInvoke(Native.pInvoke);

            // The table is built first and the object second. The object block holds nothing but
            // the table pointer, so pThis is a plain C-style interface pointer to the table.
            CINTERFACE cpp = new CINTERFACE();
            cpp.pVTable = this.pVTable = Marshal.AllocHGlobal(
                    Marshal.SizeOf(t));
            // Copies t into unmanaged memory. Changing t after this has no effect on the table
            // native code sees.
            Marshal.StructureToPtr(t, this.pVTable, false);

            this.pThis = Marshal.AllocHGlobal(
                    Marshal.SizeOf(cpp));
            Marshal.StructureToPtr(cpp, pThis, false);
        }
    }

    /// <summary>
    /// This class is used to pull data out of a v-table
    /// and store it so other code can invoke and use methods.
    /// </summary>
    class VTable
    {
        /// <summary>
        /// Fetches QueryInterface method.
        /// </summary>
        public Native.QueryInterfaceDelegate pQueryInterface;
        /// <summary>
        /// Fetches AddRef method.
        /// </summary>
        public Native.AddRefReleaseDelegate pAddRef;
        /// <summary>
        /// Fetches Release method.
        /// </summary>
        public Native.AddRefReleaseDelegate pRelease;

        /// <summary>
        /// The size of one table entry: 4 bytes in a 32-bit process, 8 in a 64-bit one.
        /// </summary>
        static int size = Marshal.SizeOf(typeof(IntPtr));

        /// <summary>
        /// Gets size of pointer to method address in v-table.
        /// </summary>
        public static int PtrSize
        {
            get { return size; }
        }
        
        /// <summary>
        /// Puts method addresses from a v-table into delegates.
        /// </summary>
        /// <param name="pInterface">v-table</param>
        /// <returns>Address past the IUnknown method addresses, and past the IDispatch ones unless unknown is set.</returns>
        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public IntPtr Initialize(IntPtr pInterface, bool unknown)
        {
            // The first pointer-sized value at an interface pointer is the address of its table.
            // Slots are read from there.
            IntPtr mp = Marshal.ReadIntPtr(pInterface);
            pQueryInterface = (Native.QueryInterfaceDelegate)Marshal.GetDelegateForFunctionPointer(Marshal.ReadIntPtr(mp), typeof(Native.QueryInterfaceDelegate));
            mp += size;
            pAddRef = (Native.AddRefReleaseDelegate)Marshal.GetDelegateForFunctionPointer(Marshal.ReadIntPtr(mp), typeof(Native.AddRefReleaseDelegate));
            mp += size;
            pRelease = (Native.AddRefReleaseDelegate)Marshal.GetDelegateForFunctionPointer(Marshal.ReadIntPtr(mp), typeof(Native.AddRefReleaseDelegate));
            mp += size;
            // Skips the four IDispatch slots (GetTypeInfoCount, GetTypeInfo, GetIDsOfNames,
            // Invoke). For example, with 8-byte pointers, the return value is 24 bytes into the
            // table when unknown is true and 56 bytes when it is false.
            if (!unknown) mp += (4 * size);
            return mp;
        }
        /// <summary>
        /// Reads method from pointer location to delegate.
        /// </summary>
        /// <typeparam name="T">delegate type to read</typeparam>
        /// <param name="ptr">pointer to location of delegate to read</param>
        /// <returns>delegate instance of type T</returns>
        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public T ReadFunction<T>(ref IntPtr ptr)
        {
            T t=(T)(object)Marshal.GetDelegateForFunctionPointer(Marshal.ReadIntPtr(ptr), typeof(T));
            // Moves ptr forward by one slot, so consecutive calls read consecutive methods in
            // table order.
            ptr+= size;
            return t;
        }
        /// <summary>
        /// Reads method given interface pointer and index.
        /// </summary>
        /// <typeparam name="T">delegate type to read</typeparam>
        /// <param name="pInterface">pointer to interface</param>
        /// <param name="index">index into v-table to read.</param>
        /// <returns>delegate instance of type T</returns>
        [System.Security.SecuritySafeCriticalAttribute()]  // auto-generated
        public static T ReadFunction<T>(IntPtr pInterface, int index)
        {
            IntPtr mp = Marshal.ReadIntPtr(pInterface);
            // Slot index times pointer size. Index 2 in a 64-bit process reads from table+16.
            mp += index * size;
            T t=(T)(object)Marshal.GetDelegateForFunctionPointer(Marshal.ReadIntPtr(mp), typeof(T));
            return t;
        }
    }
}
