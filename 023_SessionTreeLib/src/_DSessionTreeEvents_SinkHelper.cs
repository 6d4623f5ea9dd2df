/*
 * Serves as the COM event sink the control calls back into. The event provider advises one
 * instance per subscribed handler, and each event method forwards its arguments to the matching
 * delegate field if that field is set. The provider fills a single delegate field and the cookie
 * after Advise, so on such a sink all event methods but one do nothing.
 */
namespace SessionTreeLib {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    ///  SessionTreeLib _DSessionTreeEvents Sink Helper
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _DSessionTreeEvents_SinkHelper : _DSessionTreeEvents {
        
        /// <summary>
        /// Public so the event provider can set and compare it directly; on a sink built by the
        /// provider, at most one of the seven delegate fields is non-null.
        /// </summary>
        public _DSessionTreeEvents_ShowContextMenuEventHandler m_ShowContextMenuDelegate;
        
        public _DSessionTreeEvents_SelectionChangedEventHandler m_SelectionChangedDelegate;
        
        public _DSessionTreeEvents_BeforeEditEventHandler m_BeforeEditDelegate;
        
        public _DSessionTreeEvents_EditItemEventHandler m_EditItemDelegate;
        
        public _DSessionTreeEvents_DragStartEventHandler m_DragStartDelegate;
        
        public _DSessionTreeEvents_DragOverNodeEventHandler m_DragOverNodeDelegate;
        
        public _DSessionTreeEvents_DragDroppedEventHandler m_DragDroppedDelegate;
        
        /// <summary>
        /// Cookie returned by Advise; the provider passes it to Unadvise when it removes this sink.
        /// It stays 0 until the provider stores the real value.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Forwards all five values unchanged; with no handler set, the call is ignored.
        /// </summary>
        public void ShowContextMenu(string key, int x, int y, int gridX, int gridY) {
            if ((this.m_ShowContextMenuDelegate != null)) {
                this.m_ShowContextMenuDelegate(key, x, y, gridX, gridY);
            }
        }
        
        public void SelectionChanged(string key, int itemType) {
            if ((this.m_SelectionChangedDelegate != null)) {
                this.m_SelectionChangedDelegate(key, itemType);
            }
        }
        
        /// <summary>
        /// cancelEdit is passed by ref to the handler, so a value the handler writes goes back to
        /// the control; with no handler set, the value comes back unchanged.
        /// </summary>
        public void BeforeEdit(string key, ref bool cancelEdit) {
            if ((this.m_BeforeEditDelegate != null)) {
                this.m_BeforeEditDelegate(key, ref cancelEdit);
            }
        }
        
        /// <summary>
        /// validateNewText follows the same by-ref rule: the handler's write reaches the control,
        /// and with no handler the control's own value is returned untouched.
        /// </summary>
        public void EditItem(string itemKey, string newText, ref bool validateNewText) {
            if ((this.m_EditItemDelegate != null)) {
                this.m_EditItemDelegate(itemKey, newText, ref validateNewText);
            }
        }
        
        /// <summary>
        /// cancelDrag returns whatever the handler sets, or the value the control passed in when no
        /// handler is set.
        /// </summary>
        public void DragStart(string itemKey, int itemType, ref bool cancelDrag) {
            if ((this.m_DragStartDelegate != null)) {
                this.m_DragStartDelegate(itemKey, itemType, ref cancelDrag);
            }
        }
        
        /// <summary>
        /// doDrop is passed by ref, so the handler's choice goes back to the control for the target
        /// under the drag.
        /// </summary>
        public void DragOverNode(string targetKey, string dragItemKey, int dragItemType, ref bool doDrop) {
            if ((this.m_DragOverNodeDelegate != null)) {
                this.m_DragOverNodeDelegate(targetKey, dragItemKey, dragItemType, ref doDrop);
            }
        }
        
        /// <summary>
        /// No by-ref argument, so nothing is returned to the control.
        /// </summary>
        public void DragDropped(string targetKey, string dragItemKey, int dragItemType) {
            if ((this.m_DragDroppedDelegate != null)) {
                this.m_DragDroppedDelegate(targetKey, dragItemKey, dragItemType);
            }
        }
        
        /// <summary>
        /// Internal, so only code in this assembly can create sinks; the cookie starts at 0 and
        /// every delegate starts null.
        /// </summary>
        internal _DSessionTreeEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_ShowContextMenuDelegate = null;
            this.m_SelectionChangedDelegate = null;
            this.m_BeforeEditDelegate = null;
            this.m_EditItemDelegate = null;
            this.m_DragStartDelegate = null;
            this.m_DragOverNodeDelegate = null;
            this.m_DragDroppedDelegate = null;
        }
    }
}
