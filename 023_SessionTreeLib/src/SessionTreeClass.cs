/*
 * Exposes a COM tree control to .NET code. Constructing SessionTreeClass creates the COM object
 * registered under the class Guid. Each extern method has no managed body: the runtime routes the
 * call to that object, and DispId records the member's dispatch id. Tree items are named by string
 * keys, so the key passed to AddItem or InsertItem is the same string that the delete, move,
 * select, update, gray-out and style calls take later. Events come through the source interface
 * named in ComSourceInterfaces and the _DSessionTreeEvents_Event interface the class implements.
 */
namespace SessionTreeLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    ///  SessionTreeLib SessionTreeClass Class wrapper
    /// </summary>
    [Guid("3708F07A-839F-4BBB-8EB5-7A68DEFCA891")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("SessionTreeLib._DSessionTreeEvents\0\0")]
    [TypeLibType((short)((TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)))]
    [ComImport()]
    public partial class SessionTreeClass : _DSessionTree, SessionTree, _DSessionTreeEvents_Event {
        
        /// <summary>
        /// Returns the key string, marshalled from a BSTR, for the point (x, y); the screen flag
        /// goes to the control as a 4-byte Win32 BOOL, as every bool parameter in this class does.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)]
        public virtual extern string GetKeyAtPoint(int x, int y, [MarshalAs(UnmanagedType.Bool)] bool screen);
        
        /// <summary>
        /// name, key and parentKey each travel as a BSTR, and iconId as a plain 32-bit int; the key
        /// string is what the later item calls in this class take to refer to this item.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        public virtual extern void AddItem([MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string name, [MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string key, [MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string parentKey, int iconId);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(21)]
        public virtual extern void DeleteItem([MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string key);
        
        /// <summary>
        /// Takes the same arguments as AddItem plus siblingKey, which names a second, existing item
        /// by its key.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(22)]
        public virtual extern void InsertItem([MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string name, [MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string key, [MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string parentKey, [MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string siblingKey, int iconId);
        
        /// <summary>
        /// async is passed to the control as a 4-byte BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(23)]
        public virtual extern void SelectItem([MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string key, [MarshalAs(UnmanagedType.Bool)] bool async);
        
        /// <summary>
        /// The moved item, its new parent and a sibling are all identified by key.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(24)]
        public virtual extern void MoveItem([MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string key, [MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string newParentKey, [MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string siblingKey);
        
        /// <summary>
        /// All five arguments are BSTR strings; the image and state arguments are string keys, the
        /// same kind of key that AddImage and IsImage take.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(25)]
        public virtual extern void UpdateItem([MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string itemKey, [MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string text, [MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string imageKey, [MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string selectedImageKey, [MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string stateKey);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(26)]
        public virtual extern void RenameItem([MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string itemKey);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(27)]
        public virtual extern void ItemAction([MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string itemKey, int itemActionFlag);
        
        /// <summary>
        /// The icon travels as a pointer-sized handle (SysInt), so the same declaration fits both
        /// 32-bit and 64-bit processes; it goes with a string key and a state flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(30)]
        public virtual extern void AddImage([MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string key, [MarshalAs(UnmanagedType.SysInt)] System.IntPtr iconHandle, [MarshalAs(UnmanagedType.Bool)] bool state);
        
        /// <summary>
        /// Takes the same key and state pair as AddImage and returns the control's answer as a
        /// bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(31)]
        public virtual extern bool IsImage([MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string key, [MarshalAs(UnmanagedType.Bool)] bool state);
        
        /// <summary>
        /// gray and recurse go as BOOLs and maxDepth as a 32-bit int.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(32)]
        public virtual extern void GrayOutItem([MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string itemKey, [MarshalAs(UnmanagedType.Bool)] bool gray, [MarshalAs(UnmanagedType.Bool)] bool recurse, int maxDepth);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(33)]
        public virtual extern void DeleteItemChildren([MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string key);
        
        /// <summary>
        /// Returns an int for the item; mask is passed through unchanged, and SetItemStyle takes
        /// the same kind of mask next to the style value it sets.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(34)]
        public virtual extern int GetItemStyle([MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string itemKey, int mask);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(35)]
        public virtual extern void SetItemStyle([MarshalAs(UnmanagedType.BStr, SafeArraySubType=VarEnum.VT_EMPTY)] string itemKey, int style, int mask);
    }
}
