// Stands in for the part of the session tree ActiveX control's type library (the COM interop
// assembly SessionTreeLib) that 023 does not hold: the coclass interface SessionTree and the event
// interface _DSessionTreeEvents_Event that SessionTreeClass and 023's event provider name, and the
// rest of that provider. Declarations only; the managed tree that implements SessionTree here is
// SessionTreeStandIn.cs.
namespace SessionTreeLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The coclass interface: the control's members and its events together.
    /// </summary>
    [ComImport, Guid("23A00FA2-515C-4093-AAA0-29FDB49B52B1"), CoClass(typeof(SessionTreeClass))]
    public interface SessionTree : _DSessionTree, _DSessionTreeEvents_Event
    {
    }

    /// <summary>
    /// The events as .NET events; 023's provider implements it over the connection point.
    /// </summary>
    [ComEventInterface(typeof(_DSessionTreeEvents), typeof(_DSessionTreeEvents_EventProvider)), ComVisible(false)]
    public interface _DSessionTreeEvents_Event
    {
        event _DSessionTreeEvents_ShowContextMenuEventHandler ShowContextMenu;
        event _DSessionTreeEvents_SelectionChangedEventHandler SelectionChanged;
        event _DSessionTreeEvents_BeforeEditEventHandler BeforeEdit;
        event _DSessionTreeEvents_EditItemEventHandler EditItem;
        event _DSessionTreeEvents_DragStartEventHandler DragStart;
        event _DSessionTreeEvents_DragOverNodeEventHandler DragOverNode;
        event _DSessionTreeEvents_DragDroppedEventHandler DragDropped;
    }

    public partial class SessionTreeClass
    {
        public virtual extern event _DSessionTreeEvents_ShowContextMenuEventHandler ShowContextMenu;
        public virtual extern event _DSessionTreeEvents_SelectionChangedEventHandler SelectionChanged;
        public virtual extern event _DSessionTreeEvents_BeforeEditEventHandler BeforeEdit;
        public virtual extern event _DSessionTreeEvents_EditItemEventHandler EditItem;
        public virtual extern event _DSessionTreeEvents_DragStartEventHandler DragStart;
        public virtual extern event _DSessionTreeEvents_DragOverNodeEventHandler DragOverNode;
        public virtual extern event _DSessionTreeEvents_DragDroppedEventHandler DragDropped;
    }

    internal sealed partial class _DSessionTreeEvents_EventProvider
    {
        event _DSessionTreeEvents_ShowContextMenuEventHandler _DSessionTreeEvents_Event.ShowContextMenu { add { add_ShowContextMenu(value); } remove { remove_ShowContextMenu(value); } }
        event _DSessionTreeEvents_SelectionChangedEventHandler _DSessionTreeEvents_Event.SelectionChanged { add { add_SelectionChanged(value); } remove { remove_SelectionChanged(value); } }
        event _DSessionTreeEvents_BeforeEditEventHandler _DSessionTreeEvents_Event.BeforeEdit { add { add_BeforeEdit(value); } remove { remove_BeforeEdit(value); } }
        event _DSessionTreeEvents_EditItemEventHandler _DSessionTreeEvents_Event.EditItem { add { add_EditItem(value); } remove { remove_EditItem(value); } }
        event _DSessionTreeEvents_DragStartEventHandler _DSessionTreeEvents_Event.DragStart { add { add_DragStart(value); } remove { remove_DragStart(value); } }
        event _DSessionTreeEvents_DragOverNodeEventHandler _DSessionTreeEvents_Event.DragOverNode { add { add_DragOverNode(value); } remove { remove_DragOverNode(value); } }
        event _DSessionTreeEvents_DragDroppedEventHandler _DSessionTreeEvents_Event.DragDropped { add { add_DragDropped(value); } remove { remove_DragDropped(value); } }

        /// <summary>
        /// Unadvises every sink still connected and releases the connection point.
        /// </summary>
        public void Finalize()
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    return;
                foreach (_DSessionTreeEvents_SinkHelper sh in m_aEventSinkHelpers)
                    m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                if (Marshal.IsComObject(m_ConnectionPoint))
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }
}
