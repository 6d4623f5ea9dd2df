/*
 * Declares the COM dispatch interfaces through which .NET code drives a tree of string-keyed items
 * and receives the tree's notifications, plus delegate types that mirror those notifications.
 * Calls on _DSessionTree are sent late-bound through IDispatch by DispId, so each DispId and each
 * interface Guid must match the component exactly, or the call reaches the wrong member or fails.
 * Items are named only by key strings, and related items are passed as further keys such as parent
 * and sibling keys. _DSessionTreeEvents runs the other way: the component calls it, and its ref
 * bool parameters carry a value back to the component.
 */
namespace SessionTreeLib {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Command interface of the tree; because it is IDispatch-only, renumbering or reordering
    /// DispIds here breaks callers, while reordering the methods in the source does not.
    /// </summary>
    [ComImport()]
    [Guid("23A00FA2-515C-4093-AAA0-29FDB49B52B1")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DSessionTree {
        /// <summary>
        /// Takes a point as two ints and returns the key of the item there as a BSTR; the screen
        /// flag selects which coordinate space the component uses to read x and y.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(11)]
        string GetKeyAtPoint(
                    [In] int x, 
                    [In] int y, 
                    [In] bool screen);
        
        /// <summary>
        /// Adds an item under the item named by parentKey; the new item's key is the handle that
        /// every later call uses to refer to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        void AddItem(
                    [In] [MarshalAs(UnmanagedType.BStr)] string name, 
                    [In] [MarshalAs(UnmanagedType.BStr)] string key, 
                    [In] [MarshalAs(UnmanagedType.BStr)] string parentKey, 
                    [In] int iconId);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(21)]
        void DeleteItem([In] [MarshalAs(UnmanagedType.BStr)] string key);
        
        /// <summary>
        /// Like AddItem but with an extra siblingKey, so the caller also names an existing item to
        /// place the new one next to under the same parent.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(22)]
        void InsertItem(
                    [In] [MarshalAs(UnmanagedType.BStr)] string name, 
                    [In] [MarshalAs(UnmanagedType.BStr)] string key, 
                    [In] [MarshalAs(UnmanagedType.BStr)] string parentKey, 
                    [In] [MarshalAs(UnmanagedType.BStr)] string siblingKey, 
                    [In] int iconId);
        
        /// <summary>
        /// Selects the item with the given key; the async flag is passed through to the component
        /// as-is.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(23)]
        void SelectItem(
                    [In] [MarshalAs(UnmanagedType.BStr)] string key, 
                    [In] bool async);
        
        /// <summary>
        /// Moves an existing item under a new parent, with siblingKey naming the neighbour used for
        /// placement, which mirrors the argument order of InsertItem.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(24)]
        void MoveItem(
                    [In] [MarshalAs(UnmanagedType.BStr)] string key, 
                    [In] [MarshalAs(UnmanagedType.BStr)] string newParentKey, 
                    [In] [MarshalAs(UnmanagedType.BStr)] string siblingKey);
        
        /// <summary>
        /// Updates an item's text and three image-related keys in one call; the image keys are
        /// strings, presumably the same keys registered through AddImage.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(25)]
        void UpdateItem(
                    [In] [MarshalAs(UnmanagedType.BStr)] string itemKey, 
                    [In] [MarshalAs(UnmanagedType.BStr)] string text, 
                    [In] [MarshalAs(UnmanagedType.BStr)] string imageKey, 
                    [In] [MarshalAs(UnmanagedType.BStr)] string selectedImageKey, 
                    [In] [MarshalAs(UnmanagedType.BStr)] string stateKey);
        
        /// <summary>
        /// Takes only the item key, with no new name; EditItem on the events interface carries a
        /// new name back from the component.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(26)]
        void RenameItem([In] [MarshalAs(UnmanagedType.BStr)] string itemKey);
        
        /// <summary>
        /// Applies an int action flag to one item; the flag values are defined by the component,
        /// not in this code.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(27)]
        void ItemAction(
                    [In] [MarshalAs(UnmanagedType.BStr)] string itemKey, 
                    [In] int itemActionFlag);
        
        /// <summary>
        /// Registers an icon handle under a string key; the state flag appears again in IsImage, so
        /// a key is looked up together with that same flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(30)]
        void AddImage(
                    [In] [MarshalAs(UnmanagedType.BStr)] string key, 
                    [In] IntPtr iconHandle, 
                    [In] bool state);
        
        /// <summary>
        /// Returns whether an image is registered for the key with the given state flag, using the
        /// same pair of arguments that AddImage takes.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(31)]
        bool IsImage(
                    [In] [MarshalAs(UnmanagedType.BStr)] string key, 
                    [In] bool state);
        
        /// <summary>
        /// Sets or clears the gray look of an item, and with recurse set the call also reaches
        /// descendants, limited by maxDepth.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(32)]
        void GrayOutItem(
                    [In] [MarshalAs(UnmanagedType.BStr)] string itemKey, 
                    [In] bool gray, 
                    [In] bool recurse, 
                    [In] int maxDepth);
        
        /// <summary>
        /// Removes the children of the keyed item and takes the same single key argument as
        /// DeleteItem.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(33)]
        void DeleteItemChildren([In] [MarshalAs(UnmanagedType.BStr)] string key);
        
        /// <summary>
        /// Reads an int style for the item, with mask passed so the caller states which part of the
        /// style it asks about.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(34)]
        int GetItemStyle(
                    [In] [MarshalAs(UnmanagedType.BStr)] string itemKey, 
                    [In] int mask);
        
        /// <summary>
        /// Writes style under mask, the counterpart of GetItemStyle.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(35)]
        void SetItemStyle(
                    [In] [MarshalAs(UnmanagedType.BStr)] string itemKey, 
                    [In] int style, 
                    [In] int mask);
    }

    /// <summary>
    /// Event interface the component calls into; DispIds 1 to 7 must match the component's outgoing
    /// interface, or events arrive at the wrong method.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("6BD807BC-1989-42EB-A390-04C248FE3CB2")]
    public interface _DSessionTreeEvents {
        
        /// <summary>
        /// Gives the item key together with a rectangle as left, top, width and height.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        void ShowContextMenu(
                    [In] [MarshalAs(UnmanagedType.BStr)] string itemKey, 
                    [In] int LeftBound, 
                    [In] int TopBound, 
                    [In] int Width, 
                    [In] int Height);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        void SelectionChanged(
                    [In] [MarshalAs(UnmanagedType.BStr)] string itemKey, 
                    [In] int action);
        
        /// <summary>
        /// The bool arrives by reference, so the value a receiver leaves in pAllow is marshalled
        /// back to the component after the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        void BeforeEdit(
                    [In] [MarshalAs(UnmanagedType.BStr)] string itemKey, 
                    [In, Out] ref bool pAllow);
        
        /// <summary>
        /// Carries the proposed new name, and pApplyChange is passed back by reference in the same
        /// way as pAllow in BeforeEdit.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4)]
        void EditItem(
                    [In] [MarshalAs(UnmanagedType.BStr)] string itemKey, 
                    [In] [MarshalAs(UnmanagedType.BStr)] string newName, 
                    [In, Out] ref bool pApplyChange);
        
        /// <summary>
        /// The int parameter is named reserved and is passed through unused by this interface,
        /// while pAllowDrag returns the receiver's answer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5)]
        void DragStart(
                    [In] [MarshalAs(UnmanagedType.BStr)] string itemKey, 
                    [In] int reserved, 
                    [In, Out] ref bool pAllowDrag);
        
        /// <summary>
        /// Raised with both the dragged key and the key under the pointer, and pAllowDrop is read
        /// back after each call.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6)]
        void DragOverNode(
                    [In] [MarshalAs(UnmanagedType.BStr)] string draggedItemKey, 
                    [In] [MarshalAs(UnmanagedType.BStr)] string targetItemKey, 
                    [In] int reserved, 
                    [In, Out] ref bool pAllowDrop);
        
        /// <summary>
        /// Final drag step, with the same keys as DragOverNode but no by-reference result.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(7)]
        void DragDropped(
                    [In] [MarshalAs(UnmanagedType.BStr)] string draggedItemKey, 
                    [In] [MarshalAs(UnmanagedType.BStr)] string targetItemKey, 
                    [In] int reserved);
    }
    
    /// <summary>
    /// Each delegate has the exact parameter list of the like-named method in _DSessionTreeEvents,
    /// so a handler of that type takes the event's arguments unchanged; ComVisible(false) keeps
    /// these types from being exposed to COM.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DSessionTreeEvents_ShowContextMenuEventHandler([In] [MarshalAs(UnmanagedType.BStr)] string itemKey, [In] int LeftBound, [In] int TopBound, [In] int Width, [In] int Height);
    
    [ComVisible(false)]
    public delegate void _DSessionTreeEvents_SelectionChangedEventHandler([In] [MarshalAs(UnmanagedType.BStr)] string itemKey, [In] int action);
    
    [ComVisible(false)]
    public delegate void _DSessionTreeEvents_BeforeEditEventHandler([In] [MarshalAs(UnmanagedType.BStr)] string itemKey, [In, Out] ref bool pAllow);
    
    [ComVisible(false)]
    public delegate void _DSessionTreeEvents_EditItemEventHandler([In] [MarshalAs(UnmanagedType.BStr)] string itemKey, [In] [MarshalAs(UnmanagedType.BStr)] string newName, [In, Out] ref bool pApplyChange);
    
    [ComVisible(false)]
    public delegate void _DSessionTreeEvents_DragStartEventHandler([In] [MarshalAs(UnmanagedType.BStr)] string itemKey, [In] int reserved, [In, Out] ref bool pAllowDrag);
    
    [ComVisible(false)]
    public delegate void _DSessionTreeEvents_DragOverNodeEventHandler([In] [MarshalAs(UnmanagedType.BStr)] string draggedItemKey, [In] [MarshalAs(UnmanagedType.BStr)] string targetItemKey, [In] int reserved, [In, Out] ref bool pAllowDrop);
    
    [ComVisible(false)]
    public delegate void _DSessionTreeEvents_DragDroppedEventHandler([In] [MarshalAs(UnmanagedType.BStr)] string draggedItemKey, [In] [MarshalAs(UnmanagedType.BStr)] string targetItemKey, [In] int reserved);
}
