/*
 * Wraps an ActiveX image viewer in a Windows Forms AxHost so .NET code can set its colors and
 * display flags, call its print, zoom, coordinate-conversion and command methods, and subscribe to
 * its events. Each property and method fetches the live control through GetOcx, casts it to
 * IImageView, ICmnVisual or ICmnVisualUIHelper, and forwards the call; it throws
 * InvalidActiveXStateException when no control instance exists. The 20 events fall into three
 * groups, and each group has one COM connection point, one cookie, one reference count and one
 * nested sink object built in the constructor. Advise and Unadvise lock on the wrapper, connect a
 * group's sink on its first handler and disconnect it on the remove that brings the count down
 * from 1. The sinks' Fire methods read the wrapper's delegate fields at call time, run every
 * handler in order and discard any exception a handler throws.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Windows.Forms;

namespace DormeTra.ToolBoxes
{
	/// <summary>
	/// The attributes put the wrapper in the designer toolbox. The wrapper also implements
	/// ICmnVisual, ICmnVisualUIHelper and the two event interfaces itself, so it can be passed
	/// where those are expected. Each member of those interfaces casts the same OCX, and a COM
	/// object that lacks the requested interface makes that cast throw InvalidCastException rather
	/// than InvalidActiveXStateException.
	/// </summary>
	[ToolboxItem(true), DesignTimeVisible(true)]
	public class ImageView : AxHost, ICmnVisual, ICmnVisualUIHelper, ICmnVisualUIHelperCallbackEvents, IResourceProviderEvents
	{
		
		/// <summary>
		/// Every event in this group shares the IImageViewEvents connection. Adding a handler
		/// always calls Advise, so the shared count rises once per add, even for a handler already
		/// present. Removing calls Unadvise only when the handler was actually removed, so a remove of
		/// a handler that was never added neither closes the connection early nor leaves it open.
		/// </summary>
		public event ImageView.MouseButtonDownHandler OnMouseButtonDown
		{
			// The handler is combined into the field before Advise runs, so it is already in place
			// when the connection can deliver its first call. If Advise throws, the handler stays
			// combined but the count is not raised.
			add
			{
				pMouseButtonDownHandler = (MouseButtonDownHandler)Delegate.Combine(pMouseButtonDownHandler, value);
				Advise(typeof(IImageViewEvents), ref iCookieIImageViewEvents, ref iCookieIImageViewEventsRefCount, pIImageViewEventsClass);
			}
			// Delegate.Remove takes out the last occurrence of value. When value is absent or null
			// it returns the same instance, so the reference comparison below tells whether
			// anything was really removed.
			remove
			{
				ImageView.MouseButtonDownHandler previous = pMouseButtonDownHandler;
				pMouseButtonDownHandler = (MouseButtonDownHandler)Delegate.Remove(pMouseButtonDownHandler, value);
				// Example: adding the same handler twice raises the count to 2. The first remove
				// changes the field and drops the count to 1; the second removes the other copy
				// and reaches Unadvise with a count of 1, which disconnects the group.
				if (!object.ReferenceEquals(previous, pMouseButtonDownHandler))
				{
					Unadvise(typeof(IImageViewEvents), ref iCookieIImageViewEvents, ref iCookieIImageViewEventsRefCount);
				}
			}
		}

		
		/// <summary>
		/// The handler gets the button value and position exactly as the control passes them to the
		/// sink; the wrapper does no translation.
		/// </summary>
		public event ImageView.MouseButtonUpHandler OnMouseButtonUp
		{
			add
			{
				pMouseButtonUpHandler = (MouseButtonUpHandler)Delegate.Combine(pMouseButtonUpHandler, value);
				Advise(typeof(IImageViewEvents), ref iCookieIImageViewEvents, ref iCookieIImageViewEventsRefCount, pIImageViewEventsClass);
			}
			remove
			{
				ImageView.MouseButtonUpHandler previous = pMouseButtonUpHandler;
				pMouseButtonUpHandler = (MouseButtonUpHandler)Delegate.Remove(pMouseButtonUpHandler, value);
				if (!object.ReferenceEquals(previous, pMouseButtonUpHandler))
				{
					Unadvise(typeof(IImageViewEvents), ref iCookieIImageViewEvents, ref iCookieIImageViewEventsRefCount);
				}
			}
		}

		
		/// <summary>
		/// Only a position is passed; there is no button argument here, unlike the two button
		/// events above.
		/// </summary>
		public event ImageView.MouseMovedToHandler OnMouseMovedTo
		{
			add
			{
				pMouseMovedToHandler = (MouseMovedToHandler)Delegate.Combine(pMouseMovedToHandler, value);
				Advise(typeof(IImageViewEvents), ref iCookieIImageViewEvents, ref iCookieIImageViewEventsRefCount, pIImageViewEventsClass);
			}
			remove
			{
				ImageView.MouseMovedToHandler previous = pMouseMovedToHandler;
				pMouseMovedToHandler = (MouseMovedToHandler)Delegate.Remove(pMouseMovedToHandler, value);
				if (!object.ReferenceEquals(previous, pMouseMovedToHandler))
				{
					Unadvise(typeof(IImageViewEvents), ref iCookieIImageViewEvents, ref iCookieIImageViewEventsRefCount);
				}
			}
		}

		
		/// <summary>
		/// Carries no arguments. Its handlers share the IImageViewEvents connection with the mouse
		/// and zone events.
		/// </summary>
		public event ImageView.ReorderingFinishedHandler OnReorderingFinished
		{
			add
			{
				pReorderingFinishedHandler = (ReorderingFinishedHandler)Delegate.Combine(pReorderingFinishedHandler, value);
				Advise(typeof(IImageViewEvents), ref iCookieIImageViewEvents, ref iCookieIImageViewEventsRefCount, pIImageViewEventsClass);
			}
			remove
			{
				ImageView.ReorderingFinishedHandler previous = pReorderingFinishedHandler;
				pReorderingFinishedHandler = (ReorderingFinishedHandler)Delegate.Remove(pReorderingFinishedHandler, value);
				if (!object.ReferenceEquals(previous, pReorderingFinishedHandler))
				{
					Unadvise(typeof(IImageViewEvents), ref iCookieIImageViewEvents, ref iCookieIImageViewEventsRefCount);
				}
			}
		}

		
		/// <summary>
		/// Handlers of this event receive CancelDefaultDrawing by ref. Because the sink passes one
		/// variable through all of them, each handler sees the value left by the handler before it.
		/// </summary>
		public event ImageView.BeforeCustomPaintHandler OnBeforeCustomPaint
		{
			add
			{
				pBeforeCustomPaintHandler = (BeforeCustomPaintHandler)Delegate.Combine(pBeforeCustomPaintHandler, value);
				Advise(typeof(IImageViewEvents), ref iCookieIImageViewEvents, ref iCookieIImageViewEventsRefCount, pIImageViewEventsClass);
			}
			remove
			{
				ImageView.BeforeCustomPaintHandler previous = pBeforeCustomPaintHandler;
				pBeforeCustomPaintHandler = (BeforeCustomPaintHandler)Delegate.Remove(pBeforeCustomPaintHandler, value);
				if (!object.ReferenceEquals(previous, pBeforeCustomPaintHandler))
				{
					Unadvise(typeof(IImageViewEvents), ref iCookieIImageViewEvents, ref iCookieIImageViewEventsRefCount);
				}
			}
		}

		
		public event ImageView.AfterCustomPaintHandler OnAfterCustomPaint
		{
			add
			{
				pAfterCustomPaintHandler = (AfterCustomPaintHandler)Delegate.Combine(pAfterCustomPaintHandler, value);
				Advise(typeof(IImageViewEvents), ref iCookieIImageViewEvents, ref iCookieIImageViewEventsRefCount, pIImageViewEventsClass);
			}
			remove
			{
				ImageView.AfterCustomPaintHandler previous = pAfterCustomPaintHandler;
				pAfterCustomPaintHandler = (AfterCustomPaintHandler)Delegate.Remove(pAfterCustomPaintHandler, value);
				if (!object.ReferenceEquals(previous, pAfterCustomPaintHandler))
				{
					Unadvise(typeof(IImageViewEvents), ref iCookieIImageViewEvents, ref iCookieIImageViewEventsRefCount);
				}
			}
		}

		
		/// <summary>
		/// Rects arrives as a plain object, so handlers must cast it themselves. The device context
		/// is an IntPtr that the wrapper does not wrap or release.
		/// </summary>
		public event ImageView.BeforeZoneCustomDrawingHandler OnBeforeZoneCustomDrawing
		{
			add
			{
				pBeforeZoneCustomDrawingHandler = (BeforeZoneCustomDrawingHandler)Delegate.Combine(pBeforeZoneCustomDrawingHandler, value);
				Advise(typeof(IImageViewEvents), ref iCookieIImageViewEvents, ref iCookieIImageViewEventsRefCount, pIImageViewEventsClass);
			}
			remove
			{
				ImageView.BeforeZoneCustomDrawingHandler previous = pBeforeZoneCustomDrawingHandler;
				pBeforeZoneCustomDrawingHandler = (BeforeZoneCustomDrawingHandler)Delegate.Remove(pBeforeZoneCustomDrawingHandler, value);
				if (!object.ReferenceEquals(previous, pBeforeZoneCustomDrawingHandler))
				{
					Unadvise(typeof(IImageViewEvents), ref iCookieIImageViewEvents, ref iCookieIImageViewEventsRefCount);
				}
			}
		}

		
		public event ImageView.AfterZoneCustomDrawingHandler OnAfterZoneCustomDrawing
		{
			add
			{
				pAfterZoneCustomDrawingHandler = (AfterZoneCustomDrawingHandler)Delegate.Combine(pAfterZoneCustomDrawingHandler, value);
				Advise(typeof(IImageViewEvents), ref iCookieIImageViewEvents, ref iCookieIImageViewEventsRefCount, pIImageViewEventsClass);
			}
			remove
			{
				ImageView.AfterZoneCustomDrawingHandler previous = pAfterZoneCustomDrawingHandler;
				pAfterZoneCustomDrawingHandler = (AfterZoneCustomDrawingHandler)Delegate.Remove(pAfterZoneCustomDrawingHandler, value);
				if (!object.ReferenceEquals(previous, pAfterZoneCustomDrawingHandler))
				{
					Unadvise(typeof(IImageViewEvents), ref iCookieIImageViewEvents, ref iCookieIImageViewEventsRefCount);
				}
			}
		}

		
		/// <summary>
		/// The ZoneIndex value reaches handlers unchanged from the control.
		/// </summary>
		public event ImageView.ActiveZoneChangedHandler OnActiveZoneChanged
		{
			add
			{
				pActiveZoneChangedHandler = (ActiveZoneChangedHandler)Delegate.Combine(pActiveZoneChangedHandler, value);
				Advise(typeof(IImageViewEvents), ref iCookieIImageViewEvents, ref iCookieIImageViewEventsRefCount, pIImageViewEventsClass);
			}
			remove
			{
				ImageView.ActiveZoneChangedHandler previous = pActiveZoneChangedHandler;
				pActiveZoneChangedHandler = (ActiveZoneChangedHandler)Delegate.Remove(pActiveZoneChangedHandler, value);
				if (!object.ReferenceEquals(previous, pActiveZoneChangedHandler))
				{
					Unadvise(typeof(IImageViewEvents), ref iCookieIImageViewEvents, ref iCookieIImageViewEventsRefCount);
				}
			}
		}

		
		/// <summary>
		/// A no-argument notice. Its partner OnAfterZonesChanged carries a zone index and a change
		/// code.
		/// </summary>
		public event ImageView.BeforeZonesChangedHandler OnBeforeZonesChanged
		{
			add
			{
				pBeforeZonesChangedHandler = (BeforeZonesChangedHandler)Delegate.Combine(pBeforeZonesChangedHandler, value);
				Advise(typeof(IImageViewEvents), ref iCookieIImageViewEvents, ref iCookieIImageViewEventsRefCount, pIImageViewEventsClass);
			}
			remove
			{
				ImageView.BeforeZonesChangedHandler previous = pBeforeZonesChangedHandler;
				pBeforeZonesChangedHandler = (BeforeZonesChangedHandler)Delegate.Remove(pBeforeZonesChangedHandler, value);
				if (!object.ReferenceEquals(previous, pBeforeZonesChangedHandler))
				{
					Unadvise(typeof(IImageViewEvents), ref iCookieIImageViewEvents, ref iCookieIImageViewEventsRefCount);
				}
			}
		}

		
		public event ImageView.AfterZonesChangedHandler OnAfterZonesChanged
		{
			add
			{
				pAfterZonesChangedHandler = (AfterZonesChangedHandler)Delegate.Combine(pAfterZonesChangedHandler, value);
				Advise(typeof(IImageViewEvents), ref iCookieIImageViewEvents, ref iCookieIImageViewEventsRefCount, pIImageViewEventsClass);
			}
			remove
			{
				ImageView.AfterZonesChangedHandler previous = pAfterZonesChangedHandler;
				pAfterZonesChangedHandler = (AfterZonesChangedHandler)Delegate.Remove(pAfterZonesChangedHandler, value);
				if (!object.ReferenceEquals(previous, pAfterZonesChangedHandler))
				{
					Unadvise(typeof(IImageViewEvents), ref iCookieIImageViewEvents, ref iCookieIImageViewEventsRefCount);
				}
			}
		}

		
		/// <summary>
		/// The five events from here on share a second connection, to ICmnVisualUIHelperCallback,
		/// with its own cookie and count, so adding or removing here never moves the
		/// IImageViewEvents count. These events are virtual; an override that does not call Advise
		/// and Unadvise in step with the delegate field leaves the count out of line with the
		/// handlers.
		/// </summary>
		public virtual event ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler OnSetMessageString
		{
			add
			{
				pSetMessageStringHandler = (ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)Delegate.Combine(pSetMessageStringHandler, value);
				Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, pICmnVisualUIHelperCallbackClass);
			}
			remove
			{
				ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler previous = pSetMessageStringHandler;
				pSetMessageStringHandler = (ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)Delegate.Remove(pSetMessageStringHandler, value);
				if (!object.ReferenceEquals(previous, pSetMessageStringHandler))
				{
					Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
				}
			}
		}

		
		/// <summary>
		/// The handler receives an integer ID that the sink passes through from the control
		/// unchanged.
		/// </summary>
		public virtual event ICmnVisualUIHelperCallbackEvents.SetHelpHandler OnSetHelp
		{
			add
			{
				pSetHelpHandler = (ICmnVisualUIHelperCallbackEvents.SetHelpHandler)Delegate.Combine(pSetHelpHandler, value);
				Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, pICmnVisualUIHelperCallbackClass);
			}
			remove
			{
				ICmnVisualUIHelperCallbackEvents.SetHelpHandler previous = pSetHelpHandler;
				pSetHelpHandler = (ICmnVisualUIHelperCallbackEvents.SetHelpHandler)Delegate.Remove(pSetHelpHandler, value);
				if (!object.ReferenceEquals(previous, pSetHelpHandler))
				{
					Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
				}
			}
		}

		
		/// <summary>
		/// The tooltip string reaches handlers by ref, so a handler may replace it and the last
		/// value set goes back to the sink's caller.
		/// </summary>
		public virtual event ICmnVisualUIHelperCallbackEvents.SetToolTipHandler OnSetToolTip
		{
			add
			{
				pSetToolTipHandler = (ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)Delegate.Combine(pSetToolTipHandler, value);
				Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, pICmnVisualUIHelperCallbackClass);
			}
			remove
			{
				ICmnVisualUIHelperCallbackEvents.SetToolTipHandler previous = pSetToolTipHandler;
				pSetToolTipHandler = (ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)Delegate.Remove(pSetToolTipHandler, value);
				if (!object.ReferenceEquals(previous, pSetToolTipHandler))
				{
					Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
				}
			}
		}

		
		/// <summary>
		/// Handlers receive a Cancel flag by ref. All handlers share one variable, so any handler
		/// can set it and later handlers see that value.
		/// </summary>
		public virtual event ICmnVisualUIHelperCallbackEvents.EnterModalHandler OnEnterModal
		{
			add
			{
				pEnterModalHandler = (ICmnVisualUIHelperCallbackEvents.EnterModalHandler)Delegate.Combine(pEnterModalHandler, value);
				Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, pICmnVisualUIHelperCallbackClass);
			}
			remove
			{
				ICmnVisualUIHelperCallbackEvents.EnterModalHandler previous = pEnterModalHandler;
				pEnterModalHandler = (ICmnVisualUIHelperCallbackEvents.EnterModalHandler)Delegate.Remove(pEnterModalHandler, value);
				if (!object.ReferenceEquals(previous, pEnterModalHandler))
				{
					Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
				}
			}
		}

		
		public virtual event ICmnVisualUIHelperCallbackEvents.LeaveModalHandler OnLeaveModal
		{
			add
			{
				pLeaveModalHandler = (ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)Delegate.Combine(pLeaveModalHandler, value);
				Advise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount, pICmnVisualUIHelperCallbackClass);
			}
			remove
			{
				ICmnVisualUIHelperCallbackEvents.LeaveModalHandler previous = pLeaveModalHandler;
				pLeaveModalHandler = (ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)Delegate.Remove(pLeaveModalHandler, value);
				if (!object.ReferenceEquals(previous, pLeaveModalHandler))
				{
					Unadvise(typeof(ICmnVisualUIHelperCallback), ref iCookieICmnVisualUIHelperCallback, ref iCookieICmnVisualUIHelperCallbackRefCount);
				}
			}
		}

		
		/// <summary>
		/// The four resource events from here on share a third connection, to IResourceProvider,
		/// with pIResourceProviderClass as the sink and their own cookie and count.
		/// </summary>
		public virtual event IResourceProviderEvents.GetResourcesHandler OnGetResources
		{
			add
			{
				pGetResourcesHandler = (IResourceProviderEvents.GetResourcesHandler)Delegate.Combine(pGetResourcesHandler, value);
				Advise(typeof(IResourceProvider), ref iCookieIResourceProvider, ref iCookieIResourceProviderRefCount, pIResourceProviderClass);
			}
			remove
			{
				IResourceProviderEvents.GetResourcesHandler previous = pGetResourcesHandler;
				pGetResourcesHandler = (IResourceProviderEvents.GetResourcesHandler)Delegate.Remove(pGetResourcesHandler, value);
				if (!object.ReferenceEquals(previous, pGetResourcesHandler))
				{
					Unadvise(typeof(IResourceProvider), ref iCookieIResourceProvider, ref iCookieIResourceProviderRefCount);
				}
			}
		}

		
		/// <summary>
		/// The handler receives the resource type and the resource object as the control passes
		/// them.
		/// </summary>
		public virtual event IResourceProviderEvents.ResourceCreatedHandler OnResourceCreated
		{
			add
			{
				pResourceCreatedHandler = (IResourceProviderEvents.ResourceCreatedHandler)Delegate.Combine(pResourceCreatedHandler, value);
				Advise(typeof(IResourceProvider), ref iCookieIResourceProvider, ref iCookieIResourceProviderRefCount, pIResourceProviderClass);
			}
			remove
			{
				IResourceProviderEvents.ResourceCreatedHandler previous = pResourceCreatedHandler;
				pResourceCreatedHandler = (IResourceProviderEvents.ResourceCreatedHandler)Delegate.Remove(pResourceCreatedHandler, value);
				if (!object.ReferenceEquals(previous, pResourceCreatedHandler))
				{
					Unadvise(typeof(IResourceProvider), ref iCookieIResourceProvider, ref iCookieIResourceProviderRefCount);
				}
			}
		}

		
		public virtual event IResourceProviderEvents.ResourceChangedHandler OnResourceChanged
		{
			add
			{
				pResourceChangedHandler = (IResourceProviderEvents.ResourceChangedHandler)Delegate.Combine(pResourceChangedHandler, value);
				Advise(typeof(IResourceProvider), ref iCookieIResourceProvider, ref iCookieIResourceProviderRefCount, pIResourceProviderClass);
			}
			remove
			{
				IResourceProviderEvents.ResourceChangedHandler previous = pResourceChangedHandler;
				pResourceChangedHandler = (IResourceProviderEvents.ResourceChangedHandler)Delegate.Remove(pResourceChangedHandler, value);
				if (!object.ReferenceEquals(previous, pResourceChangedHandler))
				{
					Unadvise(typeof(IResourceProvider), ref iCookieIResourceProvider, ref iCookieIResourceProviderRefCount);
				}
			}
		}

		
		public virtual event IResourceProviderEvents.ResourceSelectionChangedHandler OnResourceSelectionChanged
		{
			add
			{
				pResourceSelectionChangedHandler = (IResourceProviderEvents.ResourceSelectionChangedHandler)Delegate.Combine(pResourceSelectionChangedHandler, value);
				Advise(typeof(IResourceProvider), ref iCookieIResourceProvider, ref iCookieIResourceProviderRefCount, pIResourceProviderClass);
			}
			remove
			{
				IResourceProviderEvents.ResourceSelectionChangedHandler previous = pResourceSelectionChangedHandler;
				pResourceSelectionChangedHandler = (IResourceProviderEvents.ResourceSelectionChangedHandler)Delegate.Remove(pResourceSelectionChangedHandler, value);
				if (!object.ReferenceEquals(previous, pResourceSelectionChangedHandler))
				{
					Unadvise(typeof(IResourceProvider), ref iCookieIResourceProvider, ref iCookieIResourceProviderRefCount);
				}
			}
		}

		/// <summary>
		/// Cookie of the IImageViewEvents connection. Zero means not connected, and Advise only
		/// contacts the control while it is zero. Unadvise sets it back to zero when it
		/// disconnects.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
		internal int iCookieIImageViewEvents;

		/// <summary>
		/// Counts handler adds in this group not yet balanced by a remove that really took a
		/// handler out. Unadvise disconnects only when it finds this at 1.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIImageViewEventsRefCount;

		/// <summary>
		/// Sink passed to Advise for this group. It is built once in the constructor, so the same
		/// object is used for every connection.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
		internal ImageView.IImageViewEventsClass pIImageViewEventsClass;

		/// <summary>
		/// Cookie for the ICmnVisualUIHelperCallback connection, kept by the same rules as
		/// iCookieIImageViewEvents.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieICmnVisualUIHelperCallback;

		/// <summary>
		/// Add count for the five callback events, shared by all of them.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieICmnVisualUIHelperCallbackRefCount;

		/// <summary>
		/// Sink for the callback group, passed to Advise with the ICmnVisualUIHelperCallback type.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ImageView.ICmnVisualUIHelperCallbackClass pICmnVisualUIHelperCallbackClass;

		/// <summary>
		/// Cookie for the IResourceProvider connection. It is separate from the other two, so the
		/// resource events connect and disconnect on their own.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIResourceProvider;

		/// <summary>
		/// Add count for the four resource events.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int iCookieIResourceProviderRefCount;

		/// <summary>
		/// Sink for the resource group.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ImageView.IResourceProviderClass pIResourceProviderClass;

		/// <summary>
		/// Handler chain for OnMouseButtonDown, null when empty. The sink reads this field each
		/// time it fires, so adds and removes take effect at the next call without reconnecting.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
		internal ImageView.MouseButtonDownHandler pMouseButtonDownHandler;

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ImageView.MouseButtonUpHandler pMouseButtonUpHandler;

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ImageView.MouseMovedToHandler pMouseMovedToHandler;

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ImageView.ReorderingFinishedHandler pReorderingFinishedHandler;

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ImageView.BeforeCustomPaintHandler pBeforeCustomPaintHandler;

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ImageView.AfterCustomPaintHandler pAfterCustomPaintHandler;

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ImageView.BeforeZoneCustomDrawingHandler pBeforeZoneCustomDrawingHandler;

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ImageView.AfterZoneCustomDrawingHandler pAfterZoneCustomDrawingHandler;

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ImageView.ActiveZoneChangedHandler pActiveZoneChangedHandler;

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ImageView.BeforeZonesChangedHandler pBeforeZonesChangedHandler;

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ImageView.AfterZonesChangedHandler pAfterZonesChangedHandler;

		/// <summary>
		/// Handler chain for OnSetMessageString. The callback sink reads it at fire time through
		/// its reference to this wrapper.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler pSetMessageStringHandler;

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ICmnVisualUIHelperCallbackEvents.SetHelpHandler pSetHelpHandler;

		[DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
		internal ICmnVisualUIHelperCallbackEvents.SetToolTipHandler pSetToolTipHandler;

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ICmnVisualUIHelperCallbackEvents.EnterModalHandler pEnterModalHandler;

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal ICmnVisualUIHelperCallbackEvents.LeaveModalHandler pLeaveModalHandler;

		/// <summary>
		/// Handler chain for OnGetResources. Several handlers can be combined here, and they all
		/// work on the one Resources reference passed through the sink.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
		internal IResourceProviderEvents.GetResourcesHandler pGetResourcesHandler;

		[DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
		internal IResourceProviderEvents.ResourceCreatedHandler pResourceCreatedHandler;

		[EditorBrowsable(EditorBrowsableState.Never), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal IResourceProviderEvents.ResourceChangedHandler pResourceChangedHandler;

		[DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
		internal IResourceProviderEvents.ResourceSelectionChangedHandler pResourceSelectionChangedHandler;
		/// <summary>
		/// The string passed to AxHost is the class id from which it creates the control instance.
		/// The cookies and counts start at zero, which Advise reads as not connected, and each sink
		/// is built with a reference to this wrapper so its Fire methods reach the handler fields.
		/// </summary>
		public ImageView() : base("D2DAF928-C68E-4A47-B6AF-D361F4340F51")
		{
			// Stays false until every assignment has succeeded. If any step throws, the finally
			// block disposes the partly built host before the exception leaves the constructor.
			bool initialized = false;
			try
			{
				this.iCookieIImageViewEvents = 0;
				this.iCookieIImageViewEventsRefCount = 0;
				this.pMouseButtonDownHandler = null;
				this.pMouseButtonUpHandler = null;
				this.pMouseMovedToHandler = null;
				this.pReorderingFinishedHandler = null;
				this.pBeforeCustomPaintHandler = null;
				this.pAfterCustomPaintHandler = null;
				this.pBeforeZoneCustomDrawingHandler = null;
				this.pAfterZoneCustomDrawingHandler = null;
				this.pActiveZoneChangedHandler = null;
				this.pBeforeZonesChangedHandler = null;
				this.pAfterZonesChangedHandler = null;
				// Each sink is created after its group's fields are set, so every piece of state a
				// sink reads exists before it could be used.
				this.pIImageViewEventsClass = new ImageView.IImageViewEventsClass(this);
				this.iCookieICmnVisualUIHelperCallback = 0;
				this.iCookieICmnVisualUIHelperCallbackRefCount = 0;
				this.pSetMessageStringHandler = null;
				this.pSetHelpHandler = null;
				this.pSetToolTipHandler = null;
				this.pEnterModalHandler = null;
				this.pLeaveModalHandler = null;
				this.pICmnVisualUIHelperCallbackClass = new ImageView.ICmnVisualUIHelperCallbackClass(this);
				this.iCookieIResourceProvider = 0;
				this.iCookieIResourceProviderRefCount = 0;
				this.pGetResourcesHandler = null;
				this.pResourceCreatedHandler = null;
				this.pResourceChangedHandler = null;
				this.pResourceSelectionChangedHandler = null;
				this.pIResourceProviderClass = new ImageView.IResourceProviderClass(this);
				initialized = true;
			}
			finally
			{
				if (!initialized)
				{
					base.Dispose(true);
				}
			}
		}
		
		/// <summary>
		/// The control is fetched on every call rather than cached. While GetOcx has no control
		/// instance, this fails with InvalidActiveXStateException naming Attach as a method call.
		/// </summary>
		public void Attach(object Document)
		{
			IImageView ocx = (IImageView)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("Attach", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// The document passes through IImageViewConvertInParameter.ObjectToObject before it
			// reaches the control.
			ocx.Attach((IImageViewConvertInParameter.ObjectToObject(Document)));
			// KeepAlive keeps the wrapper reachable until the COM call has returned, so
			// finalization cannot release the control partway through the call.
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Counterpart of Attach with the same null check; it takes no argument.
		/// </summary>
		public void Detach()
		{
			IImageView ocx = (IImageView)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("Detach", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.Detach();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// U1 marshaling on the getter's return and the setter's parameter carries the bool as one
		/// byte across the COM boundary. Because serialization is hidden, the designer writes no
		/// code for this value, and it lives only in the control.
		/// </summary>
		[Bindable(BindableSupport.Yes), DispId(-519), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool BorderVisible
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("BorderVisible", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				bool borderVisible = ocx.BorderVisible;
				GC.KeepAlive(this);
				return borderVisible;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("BorderVisible", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.BorderVisible = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// This property is declared without override, so it hides the base BackColor. Code that
		/// holds the control through a Control or AxHost reference reaches the base property, not
		/// this one.
		/// </summary>
		[DispId(-501), Bindable(BindableSupport.Yes), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color BackColor
		{
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("BackColor", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				// GetColorFromOleColor turns the control's OLE color value into a Color, and the
				// setter converts back with GetOleColorFromColor, so values round-trip through the
				// OLE form.
				Color result = AxHost.GetColorFromOleColor(ocx.BackColor);
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("BackColor", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.BackColor = AxHost.GetOleColorFromColor(value);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// This and the zone color properties that follow use the same OLE color conversion as
		/// BackColor. Each one reads or writes its own color on the control.
		/// </summary>
		[Bindable(BindableSupport.Yes), DispId(100), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color TextZoneColor
		{
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("TextZoneColor", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				Color result = AxHost.GetColorFromOleColor(ocx.TextZoneColor);
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("TextZoneColor", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.TextZoneColor = AxHost.GetOleColorFromColor(value);
				GC.KeepAlive(this);
			}
		}

		[DispId(101), Bindable(BindableSupport.Yes), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color ImageZoneColor
		{
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ImageZoneColor", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				Color result = AxHost.GetColorFromOleColor(ocx.ImageZoneColor);
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ImageZoneColor", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.ImageZoneColor = AxHost.GetOleColorFromColor(value);
				GC.KeepAlive(this);
			}
		}

		[DispId(102), Bindable(BindableSupport.Yes), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color TableZoneColor
		{
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("TableZoneColor", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				Color result = AxHost.GetColorFromOleColor(ocx.TableZoneColor);
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("TableZoneColor", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.TableZoneColor = AxHost.GetOleColorFromColor(value);
				GC.KeepAlive(this);
			}
		}

		[DispId(103), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(BindableSupport.Yes)]
		public Color FormZoneColor
		{
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("FormZoneColor", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				Color result = AxHost.GetColorFromOleColor(ocx.FormZoneColor);
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("FormZoneColor", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.FormZoneColor = AxHost.GetOleColorFromColor(value);
				GC.KeepAlive(this);
			}
		}

		[Bindable(BindableSupport.Yes), DispId(104), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color AutoZoneColor
		{
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("AutoZoneColor", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				Color result = AxHost.GetColorFromOleColor(ocx.AutoZoneColor);
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("AutoZoneColor", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.AutoZoneColor = AxHost.GetOleColorFromColor(value);
				GC.KeepAlive(this);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(BindableSupport.Yes), DispId(105)]
		public Color IgnoreZoneColor
		{
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("IgnoreZoneColor", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				Color result = AxHost.GetColorFromOleColor(ocx.IgnoreZoneColor);
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("IgnoreZoneColor", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.IgnoreZoneColor = AxHost.GetOleColorFromColor(value);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// The IVCSPECZOOMFACTORS value passes straight through in both directions, with no
		/// conversion or range check in the wrapper.
		/// </summary>
		[Bindable(BindableSupport.Yes), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(106)]
		public IVCSPECZOOMFACTORS Zoom
		{
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("Zoom", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				IVCSPECZOOMFACTORS result = ocx.Zoom;
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("Zoom", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.Zoom = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// This and the other bool display flags follow the BorderVisible pattern: one-byte
		/// marshaling, no designer serialization, and a control lookup on every get or set.
		/// </summary>
		[Bindable(BindableSupport.Yes), DispId(107), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ZonesVisible
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ZonesVisible", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				bool zonesVisible = ocx.ZonesVisible;
				GC.KeepAlive(this);
				return zonesVisible;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ZonesVisible", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.ZonesVisible = value;
				GC.KeepAlive(this);
			}
		}

		[Bindable(BindableSupport.Yes), DispId(108), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool RecommendedZoneVisible
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("RecommendedZoneVisible", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				bool recommendedZoneVisible = ocx.RecommendedZoneVisible;
				GC.KeepAlive(this);
				return recommendedZoneVisible;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("RecommendedZoneVisible", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.RecommendedZoneVisible = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Passed to the control as given; whatever this flag changes in zone editing happens
		/// inside the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(BindableSupport.Yes), DispId(109)]
		public bool EnableZoneCreating
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("EnableZoneCreating", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				bool enableZoneCreating = ocx.EnableZoneCreating;
				GC.KeepAlive(this);
				return enableZoneCreating;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("EnableZoneCreating", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.EnableZoneCreating = value;
				GC.KeepAlive(this);
			}
		}

		[Bindable(BindableSupport.Yes), DispId(110), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool EnableZoneChange
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("EnableZoneChange", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				bool enableZoneChange = ocx.EnableZoneChange;
				GC.KeepAlive(this);
				return enableZoneChange;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("EnableZoneChange", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.EnableZoneChange = value;
				GC.KeepAlive(this);
			}
		}

		[DispId(111), Bindable(BindableSupport.Yes), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ArrowsVisible
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ArrowsVisible", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				bool arrowsVisible = ocx.ArrowsVisible;
				GC.KeepAlive(this);
				return arrowsVisible;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ArrowsVisible", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.ArrowsVisible = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Returns the array the control gives for the group, as received.
		/// </summary>
		public VISBUTTON[] GetToolbarButtons(IVCTOOLBARBUTTON Group)
		{
			IImageView ocx = (IImageView)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetToolbarButtons", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			VISBUTTON[] toolbarButtons = ocx.GetToolbarButtons(Group);
			GC.KeepAlive(this);
			return toolbarButtons;
		}
		
		/// <summary>
		/// The Button array goes to the control as passed; the wrapper checks neither its length
		/// nor its contents.
		/// </summary>
		public void SetToolbarButtons(IVCTOOLBARBUTTON Group, VISBUTTON[] Button)
		{
			IImageView ocx = (IImageView)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetToolbarButtons", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.SetToolbarButtons(Group, Button);
			GC.KeepAlive(this);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(113), Bindable(BindableSupport.Yes)]
		public bool ToolbarVisible
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ToolbarVisible", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				bool toolbarVisible = ocx.ToolbarVisible;
				GC.KeepAlive(this);
				return toolbarVisible;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ToolbarVisible", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.ToolbarVisible = value;
				GC.KeepAlive(this);
			}
		}

		[DispId(133), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(BindableSupport.Yes)]
		public bool OverviewVisible
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("OverviewVisible", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				bool overviewVisible = ocx.OverviewVisible;
				GC.KeepAlive(this);
				return overviewVisible;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("OverviewVisible", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.OverviewVisible = value;
				GC.KeepAlive(this);
			}
		}

		[Bindable(BindableSupport.Yes), DispId(134), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ProgressIndicationVisible
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ProgressIndicationVisible", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				bool progressIndicationVisible = ocx.ProgressIndicationVisible;
				GC.KeepAlive(this);
				return progressIndicationVisible;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ProgressIndicationVisible", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.ProgressIndicationVisible = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Browsable(false) keeps this out of the property grid, and unlike its neighbours it is
		/// not marked bindable.
		/// </summary>
		[DispId(135), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool LargeToolbarButtons
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("LargeToolbarButtons", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				bool largeToolbarButtons = ocx.LargeToolbarButtons;
				GC.KeepAlive(this);
				return largeToolbarButtons;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("LargeToolbarButtons", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.LargeToolbarButtons = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Same shape as GetToolbarButtons but for menu items; the group is an IVCTOOLBARBUTTON
		/// value here too.
		/// </summary>
		public VISBUTTON[] GetMenuItems(IVCTOOLBARBUTTON Group)
		{
			IImageView ocx = (IImageView)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetMenuItems", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			VISBUTTON[] menuItems = ocx.GetMenuItems(Group);
			GC.KeepAlive(this);
			return menuItems;
		}

		public void SetMenuItems(IVCTOOLBARBUTTON Group, VISBUTTON[] Item)
		{
			IImageView ocx = (IImageView)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetMenuItems", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.SetMenuItems(Group, Item);
			GC.KeepAlive(this);
		}

		[DispId(115), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(BindableSupport.Yes)]
		public bool MenuVisible
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("MenuVisible", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				bool menuVisible = ocx.MenuVisible;
				GC.KeepAlive(this);
				return menuVisible;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("MenuVisible", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.MenuVisible = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// The whole array is read or replaced in one call. Changing an element of a returned array
		/// does not write it back unless the array is assigned again.
		/// </summary>
		[Bindable(BindableSupport.Yes), DispId(116), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public VISTOOLTIP[] Tooltips
		{
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("Tooltips", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				VISTOOLTIP[] tooltips = ocx.Tooltips;
				GC.KeepAlive(this);
				return tooltips;
			}
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("Tooltips", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.Tooltips = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Read-only. The value is fetched from the control on every read, so it reflects the view
		/// at that moment.
		/// </summary>
		[DispId(117), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ViewWidth
		{
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ViewWidth", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				int viewWidth = ocx.ViewWidth;
				GC.KeepAlive(this);
				return viewWidth;
			}
		}

		[DispId(118), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ViewHeight
		{
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ViewHeight", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				int viewHeight = ocx.ViewHeight;
				GC.KeepAlive(this);
				return viewHeight;
			}
		}

		/// <summary>
		/// Read-only and not browsable; like ScrollYPos it is read fresh from the control on each
		/// access.
		/// </summary>
		[DispId(119), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public int ScrollXPos
		{
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ScrollXPos", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				int scrollXPos = ocx.ScrollXPos;
				GC.KeepAlive(this);
				return scrollXPos;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(120)]
		public int ScrollYPos
		{
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ScrollYPos", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				int scrollYPos = ocx.ScrollYPos;
				GC.KeepAlive(this);
				return scrollYPos;
			}
		}

		[Bindable(BindableSupport.Yes), DispId(121), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool EnableCustomDrawing
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("EnableCustomDrawing", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				bool enableCustomDrawing = ocx.EnableCustomDrawing;
				GC.KeepAlive(this);
				return enableCustomDrawing;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("EnableCustomDrawing", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.EnableCustomDrawing = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// The caller passes ViewX and ViewY by ref, but they are forwarded as out parameters, so
		/// their incoming values are ignored and overwritten. A call with ViewX set to 5 returns
		/// only what the control computes from ImgX and ImgY.
		/// </summary>
		public void ConvImgToView(int ImgX, int ImgY, ref int ViewX, ref int ViewY)
		{
			IImageView ocx = (IImageView)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("ConvImgToView", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.ConvImgToView(ImgX, ImgY, out ViewX, out ViewY);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// ImgX and ImgY are overwritten with the control's result; their starting values play no
		/// part.
		/// </summary>
		public void ConvViewToImg(int ViewX, int ViewY, ref int ImgX, ref int ImgY)
		{
			IImageView ocx = (IImageView)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("ConvViewToImg", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.ConvViewToImg(ViewX, ViewY, out ImgX, out ImgY);
			GC.KeepAlive(this);
		}

		[DispId(124), Bindable(BindableSupport.Yes), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool EnablePrintDialog
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("EnablePrintDialog", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				bool enablePrintDialog = ocx.EnablePrintDialog;
				GC.KeepAlive(this);
				return enablePrintDialog;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("EnablePrintDialog", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.EnablePrintDialog = value;
				GC.KeepAlive(this);
			}
		}

		
		public void PrintImage()
		{
			IImageView ocx = (IImageView)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("PrintImage", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.PrintImage();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// FromPage and ToPage are forwarded unchecked; the wrapper checks neither their order nor
		/// their range.
		/// </summary>
		public void PrintImageEx(int FromPage, int ToPage)
		{
			IImageView ocx = (IImageView)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("PrintImageEx", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.PrintImageEx(FromPage, ToPage);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Rect travels by ref, so any change the control makes to it is visible to the caller
		/// after return.
		/// </summary>
		public void UpdateCtrlRect(ref IPRORECT Rect)
		{
			IImageView ocx = (IImageView)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("UpdateCtrlRect", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.UpdateCtrlRect(ref Rect);
			GC.KeepAlive(this);
		}

		public void UpdateCtrl()
		{
			IImageView ocx = (IImageView)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("UpdateCtrl", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.UpdateCtrl();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Rect is passed by ref; the caller sees any change the control makes to it during the
		/// call.
		/// </summary>
		public void EnsureVisible(ref IPRORECT Rect)
		{
			IImageView ocx = (IImageView)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("EnsureVisible", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.EnsureVisible(ref Rect);
			GC.KeepAlive(this);
		}

		public void HighlightRect(ref IPRORECT Rect)
		{
			IImageView ocx = (IImageView)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("HighlightRect", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.HighlightRect(ref Rect);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// This overload goes through ICmnVisualUIHelper and takes the flags in the order Enabled,
		/// Checked. The IVCTOOLBARBUTTON overload below uses the order Checked, Enabled, so
		/// swapping the overload without reordering the arguments swaps the results.
		/// </summary>
		public virtual void GetCommandState(int CommandID, ref bool Enabled, ref bool Checked)
		{
			ICmnVisualUIHelper ocx = (ICmnVisualUIHelper)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetCommandState", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.GetCommandState(CommandID, ref Enabled, ref Checked);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The flags go to the control as out parameters, so their incoming values are ignored.
		/// Note the order is Checked, then Enabled.
		/// </summary>
		public void GetCommandState(IVCTOOLBARBUTTON Command, ref bool Checked, ref bool Enabled)
		{
			IImageView ocx = (IImageView)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetCommandState", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.GetCommandState(Command, out Checked, out Enabled);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Integer command ids go through ICmnVisualUIHelper; the IVCTOOLBARBUTTON overload below
		/// uses IImageView instead.
		/// </summary>
		public virtual void ExecuteCommand(int CommandID)
		{
			ICmnVisualUIHelper ocx = (ICmnVisualUIHelper)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("ExecuteCommand", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.ExecuteCommand(CommandID);
			GC.KeepAlive(this);
		}

		public void ExecuteCommand(IVCTOOLBARBUTTON Command)
		{
			IImageView ocx = (IImageView)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("ExecuteCommand", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.ExecuteCommand(Command);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// DeviceX and DeviceY only receive results, as with the other conversion methods.
		/// </summary>
		public void ConvImgToDevice(int ImgX, int ImgY, ref int DeviceX, ref int DeviceY)
		{
			IImageView ocx = (IImageView)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("ConvImgToDevice", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.ConvImgToDevice(ImgX, ImgY, out DeviceX, out DeviceY);
			GC.KeepAlive(this);
		}

		public void ConvDeviceToImg(int DeviceX, int DeviceY, ref int ImgX, ref int ImgY)
		{
			IImageView ocx = (IImageView)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("ConvDeviceToImg", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.ConvDeviceToImg(DeviceX, DeviceY, out ImgX, out ImgY);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Converts image coordinates to window coordinates; WindowX and WindowY are overwritten
		/// through out parameters.
		/// </summary>
		public void ConvImgToWindow(int ImgX, int ImgY, ref int WindowX, ref int WindowY)
		{
			IImageView ocx = (IImageView)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("ConvImgToWindow", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.ConvImgToWindow(ImgX, ImgY, out WindowX, out WindowY);
			GC.KeepAlive(this);
		}

		public void ConvWindowToImg(int WindowX, int WindowY, ref int ImgX, ref int ImgY)
		{
			IImageView ocx = (IImageView)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("ConvWindowToImg", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.ConvWindowToImg(WindowX, WindowY, out ImgX, out ImgY);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The index is read and written as a plain int with no range check in the wrapper. The
		/// control alone decides what values it accepts.
		/// </summary>
		[Browsable(false), DispId(140), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ActiveZone
		{
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ActiveZone", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				int activeZone = ocx.ActiveZone;
				GC.KeepAlive(this);
				return activeZone;
			}
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("ActiveZone", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.ActiveZone = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Like the other zone colors, this one round-trips through the OLE color conversion.
		/// </summary>
		[Bindable(BindableSupport.Yes), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(151)]
		public Color VerticalTextZoneColor
		{
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("VerticalTextZoneColor", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				Color result = AxHost.GetColorFromOleColor(ocx.VerticalTextZoneColor);
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("VerticalTextZoneColor", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.VerticalTextZoneColor = AxHost.GetOleColorFromColor(value);
				GC.KeepAlive(this);
			}
		}

		[Bindable(BindableSupport.Yes), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(152)]
		public Color LeftVerticalTextZoneColor
		{
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("LeftVerticalTextZoneColor", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				Color result = AxHost.GetColorFromOleColor(ocx.LeftVerticalTextZoneColor);
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("LeftVerticalTextZoneColor", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.LeftVerticalTextZoneColor = AxHost.GetOleColorFromColor(value);
				GC.KeepAlive(this);
			}
		}

		[Bindable(BindableSupport.Yes), DispId(153), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color RightVerticalTextZoneColor
		{
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("RightVerticalTextZoneColor", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				Color result = AxHost.GetColorFromOleColor(ocx.RightVerticalTextZoneColor);
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("RightVerticalTextZoneColor", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.RightVerticalTextZoneColor = AxHost.GetOleColorFromColor(value);
				GC.KeepAlive(this);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(BindableSupport.Yes), DispId(158)]
		public bool EnableDrag
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("EnableDrag", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				bool enableDrag = ocx.EnableDrag;
				GC.KeepAlive(this);
				return enableDrag;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("EnableDrag", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.EnableDrag = value;
				GC.KeepAlive(this);
			}
		}

		[Bindable(BindableSupport.Yes), DispId(159), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color TableDividerColor
		{
			get
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("TableDividerColor", AxHost.ActiveXInvokeKind.PropertyGet);
				}
				Color result = AxHost.GetColorFromOleColor(ocx.TableDividerColor);
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				IImageView ocx = (IImageView)base.GetOcx();
				if (ocx == null)
				{
					throw new AxHost.InvalidActiveXStateException("TableDividerColor", AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.TableDividerColor = AxHost.GetOleColorFromColor(value);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Goes through ICmnVisual rather than IImageView, and converts the argument with
		/// ICmnVisualConvertInParameter.ObjectToObject.
		/// </summary>
		public virtual void Int_Attach(object IproObject)
		{
			ICmnVisual ocx = (ICmnVisual)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("Int_Attach", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.Int_Attach(ICmnVisualConvertInParameter.ObjectToObject(IproObject));
			GC.KeepAlive(this);
		}

		/// <summary>
		/// ICmnVisual counterpart of Int_Attach with the same null check.
		/// </summary>
		public virtual void Int_Detach()
		{
			ICmnVisual ocx = (ICmnVisual)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("Int_Detach", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.Int_Detach();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Returns the IntPtr the control hands back, without wrapping it or checking it for zero.
		/// </summary>
		public virtual IntPtr GetMenu(int CommandID)
		{
			ICmnVisualUIHelper ocx = (ICmnVisualUIHelper)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetMenu", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			IntPtr menu = ocx.GetMenu(CommandID);
			GC.KeepAlive(this);
			return menu;
		}

		/// <summary>
		/// Returns the string from the control as is; the wrapper adds no fallback for a null
		/// result.
		/// </summary>
		public virtual string GetMenuString(int CommandID)
		{
			ICmnVisualUIHelper ocx = (ICmnVisualUIHelper)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetMenuString", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			string menuString = ocx.GetMenuString(CommandID);
			GC.KeepAlive(this);
			return menuString;
		}

		public virtual string GetMessageString(int CommandID)
		{
			ICmnVisualUIHelper ocx = (ICmnVisualUIHelper)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("GetMessageString", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			string messageString = ocx.GetMessageString(CommandID);
			GC.KeepAlive(this);
			return messageString;
		}

		/// <summary>
		/// The language id is passed through unchanged to the control.
		/// </summary>
		public virtual void SetUILang(int lID)
		{
			ICmnVisualUIHelper ocx = (ICmnVisualUIHelper)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetUILang", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.SetUILang(lID);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Both ids are passed through unchanged; the wrapper keeps no record of the mapping.
		/// </summary>
		public virtual void SetCommandHelpID(int CommandID, int HelpID)
		{
			ICmnVisualUIHelper ocx = (ICmnVisualUIHelper)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetCommandHelpID", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.SetCommandHelpID(CommandID, HelpID);
			GC.KeepAlive(this);
		}

		public virtual void SetHelpID(int HelpID)
		{
			ICmnVisualUIHelper ocx = (ICmnVisualUIHelper)base.GetOcx();
			if (ocx == null)
			{
				throw new AxHost.InvalidActiveXStateException("SetHelpID", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			ocx.SetHelpID(HelpID);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Adds one handler's worth of interest in an event group. Only a zero cookie reaches the
		/// control, to connect pEvents; otherwise the count just rises. The cookie and count are
		/// passed by ref so the same method serves all three groups' fields.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void Advise(System.Type type, ref int iCookie, ref int iRefCount, object pEvents)
		{
			// Locking on the wrapper means a cookie and its count change together, with no Advise
			// or Unadvise for any group running at the same time.
			Monitor.Enter(this);
			try
			{
				// Example: adding handlers to OnMouseMovedTo, then OnActiveZoneChanged, then
				// OnMouseMovedTo again makes one Advise call to the control and leaves the count
				// at 3.
				if (iCookie == 0)
				{
					IConnectionPoint connectionPoint = null;
					// Casts the live OCX to IConnectionPointContainer and looks up the connection
					// point by the GUID of the event interface type, so each group finds its own
					// point.
					IConnectionPointContainer connectionPointContainer = (IConnectionPointContainer)base.GetOcx();
					Guid guid = type.GUID;
					connectionPointContainer.FindConnectionPoint(ref guid, out connectionPoint);
					// The control writes the cookie through the out argument, which here is the
					// ref field of the calling group.
					connectionPoint.Advise(pEvents, out iCookie);
					// Only the connection point's runtime wrapper is released. The cookie is all
					// that is kept, and Unadvise looks the point up again.
					Marshal.ReleaseComObject(connectionPoint);
					// If the control hands back a zero cookie, the count stays where it was and
					// the next add tries to connect again.
					if (iCookie != 0)
					{
						iRefCount++;
					}
				}
				else
				{
					iRefCount++;
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Takes away one handler's worth of interest. The connection point is contacted only when
		/// the cookie is set and this call removes the last counted add.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void Unadvise(System.Type type, ref int iCookie, ref int iRefCount)
		{
			Monitor.Enter(this);
			try
			{
				// With a count of 3, the first two calls only drop it to 2 and 1; the third finds
				// 1, disconnects, clears the cookie and leaves 0.
				if (iCookie != 0 && iRefCount == 1)
				{
					IConnectionPoint connectionPoint = null;
					IConnectionPointContainer connectionPointContainer = (IConnectionPointContainer)base.GetOcx();
					Guid guid = type.GUID;
					connectionPointContainer.FindConnectionPoint(ref guid, out connectionPoint);
					connectionPoint.Unadvise(iCookie);
					Marshal.ReleaseComObject(connectionPoint);
					// Clearing the cookie is what lets the next Advise connect again from scratch.
					iCookie = 0;
				}
				// Runs on every call, including when the cookie is already zero, so each remove
				// that reaches here takes one from the count.
				iRefCount--;
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Creates a new CActivationContext before base.CreateInstanceCore and disposes it exactly
		/// once on either path. If creation throws, the finally block disposes it and the exception
		/// propagates past the later Dispose. On success the finally block skips it and the Dispose
		/// after the block runs before the instance is returned.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override object CreateInstanceCore(Guid clsid)
		{
			CActivationContext activationContext = default(CActivationContext);
			object result;
			CActivationContext newActivationContext = new CActivationContext();
			bool created = false;
			try
			{
				activationContext = newActivationContext;
				GC.KeepAlive(this);
				result = base.CreateInstanceCore(clsid);
				created = true;
			}
			finally
			{
				if (!created)
				{
					((IDisposable)activationContext).Dispose();
				}
			}
			((IDisposable)activationContext).Dispose();
			return result;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void WndProc(ref Message m)
		{
			// Message numbers 44 and 78 go straight to DefWndProc and bypass AxHost's own WndProc;
			// every other message takes the base path.
			switch (m.Msg)
			{
				case 44:
				case 78:
					base.DefWndProc(ref m);
					return;
			}
			base.WndProc(ref m);
		}

		/// <summary>
		/// Signatures for the IImageViewEvents group's events. The sink's Fire methods take
		/// matching parameters and pass them on unchanged.
		/// </summary>
		public delegate void ActiveZoneChangedHandler(int ZoneIndex);
		public delegate void AfterCustomPaintHandler(int left, int top, int Width, int Height, IntPtr DC);
		/// <summary>
		/// Active and Selected are marshaled as one-byte bools, and Rects is a plain object left
		/// for the handler to cast.
		/// </summary>
		public delegate void AfterZoneCustomDrawingHandler(int ZoneIndex, object Rects, [MarshalAs(UnmanagedType.U1)] bool Active, [MarshalAs(UnmanagedType.U1)] bool Selected, IntPtr DC);
		public delegate void AfterZonesChangedHandler(int ZoneIndex, int Change);
		/// <summary>
		/// CancelDefaultDrawing is ref, so a handler can change it. The sink carries the new value
		/// on to the next handler and back to its own caller.
		/// </summary>
		public delegate void BeforeCustomPaintHandler(int left, int top, int Width, int Height, IntPtr DC, ref bool CancelDefaultDrawing);
		public delegate void BeforeZoneCustomDrawingHandler(int ZoneIndex, object Rects, [MarshalAs(UnmanagedType.U1)] bool Active, [MarshalAs(UnmanagedType.U1)] bool Selected, IntPtr DC, ref bool CancelDefaultDrawing);
		public delegate void BeforeZonesChangedHandler();
		public delegate void MouseButtonDownHandler(int MButton, int PosX, int PosY);
		public delegate void MouseButtonUpHandler(int MButton, int PosX, int PosY);
		public delegate void MouseMovedToHandler(int PosX, int PosY);
		public delegate void ReorderingFinishedHandler();

		/// <summary>
		/// Sink passed to Advise for the IImageViewEvents group. It holds no handlers of its own
		/// and reads the parent's delegate fields each time a Fire method runs.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class IImageViewEventsClass : CEventClass, IImageViewEvents
		{
			public IImageViewEventsClass(ImageView pparent)
			{
				this.pParent = pparent;
			}
			/// <summary>
			/// A null field means no handlers, and the method does nothing beyond KeepAlive.
			/// </summary>
			public virtual void FireMouseButtonDown(int MButton, int PosX, int PosY)
			{
				if (this.pParent.pMouseButtonDownHandler != null)
				{
					// GetInvocationList returns a separate array, so a handler added or removed
					// while this loop runs does not change which handlers this call reaches.
					Delegate[] invocationList = this.pParent.pMouseButtonDownHandler.GetInvocationList();
					int i = 0;
					while (i < invocationList.Length)
					{
						Delegate handler = invocationList[i];
						if (handler != null)
						{
							// The empty catch discards any exception from a handler, so one
							// failing handler neither stops the ones after it nor lets the
							// exception propagate out of this Fire method.
							try
							{
								((ImageView.MouseButtonDownHandler)handler)(MButton, PosX, PosY);
							}
							catch
							{
							}
						}
						i++;
					}
				}
				// Keeps the sink reachable until every handler has returned.
				GC.KeepAlive(this);
			}

			public virtual void FireMouseButtonUp(int MButton, int PosX, int PosY)
			{
				if (this.pParent.pMouseButtonUpHandler != null)
				{
					Delegate[] invocationList = this.pParent.pMouseButtonUpHandler.GetInvocationList();
					int i = 0;
					while (i < invocationList.Length)
					{
						Delegate handler = invocationList[i];
						if (handler != null)
						{
							try
							{
								((ImageView.MouseButtonUpHandler)handler)(MButton, PosX, PosY);
							}
							catch
							{
							}
						}
						i++;
					}
				}
				GC.KeepAlive(this);
			}
			/// <summary>
			/// Same loop as the button events, with only the position passed on.
			/// </summary>
			public virtual void FireMouseMovedTo(int PosX, int PosY)
			{
				if (this.pParent.pMouseMovedToHandler != null)
				{
					Delegate[] invocationList = this.pParent.pMouseMovedToHandler.GetInvocationList();
					int i = 0;
					while (i < invocationList.Length)
					{
						Delegate handler = invocationList[i];
						if (handler != null)
						{
							try
							{
								((ImageView.MouseMovedToHandler)handler)(PosX, PosY);
							}
							catch
							{
							}
						}
						i++;
					}
				}
				GC.KeepAlive(this);
			}

			public virtual void FireReorderingFinished()
			{
				if (this.pParent.pReorderingFinishedHandler != null)
				{
					Delegate[] invocationList = this.pParent.pReorderingFinishedHandler.GetInvocationList();
					int i = 0;
					while (i < invocationList.Length)
					{
						Delegate handler = invocationList[i];
						if (handler != null)
						{
							try
							{
								((ImageView.ReorderingFinishedHandler)handler)();
							}
							catch
							{
							}
						}
						i++;
					}
				}
				GC.KeepAlive(this);
			}

			/// <summary>
			/// One CancelDefaultDrawing variable goes through every handler in order. If handler A
			/// sets it true and handler B does nothing, B sees true and true goes back to the
			/// caller; B can still set it back to false.
			/// </summary>
			public virtual void FireBeforeCustomPaint(int left, int top, int Width, int Height, IntPtr DC, ref bool CancelDefaultDrawing)
			{
				if (this.pParent.pBeforeCustomPaintHandler != null)
				{
					Delegate[] invocationList = this.pParent.pBeforeCustomPaintHandler.GetInvocationList();
					int i = 0;
					while (i < invocationList.Length)
					{
						Delegate handler = invocationList[i];
						if (handler != null)
						{
							try
							{
								((ImageView.BeforeCustomPaintHandler)handler)(left, top, Width, Height, DC, ref CancelDefaultDrawing);
							}
							catch
							{
							}
						}
						i++;
					}
				}
				GC.KeepAlive(this);
			}

			public virtual void FireAfterCustomPaint(int left, int top, int Width, int Height, IntPtr DC)
			{
				if (this.pParent.pAfterCustomPaintHandler != null)
				{
					Delegate[] invocationList = this.pParent.pAfterCustomPaintHandler.GetInvocationList();
					int i = 0;
					while (i < invocationList.Length)
					{
						Delegate handler = invocationList[i];
						if (handler != null)
						{
							try
							{
								((ImageView.AfterCustomPaintHandler)handler)(left, top, Width, Height, DC);
							}
							catch
							{
							}
						}
						i++;
					}
				}
				GC.KeepAlive(this);
			}

			/// <summary>
			/// The same ref chaining applies to CancelDefaultDrawing, and Rects reaches each
			/// handler as the same object.
			/// </summary>
			public virtual void FireBeforeZoneCustomDrawing(int ZoneIndex, object Rects, [MarshalAs(UnmanagedType.U1)] bool Active, [MarshalAs(UnmanagedType.U1)] bool Selected, IntPtr DC, ref bool CancelDefaultDrawing)
			{
				if (this.pParent.pBeforeZoneCustomDrawingHandler != null)
				{
					Delegate[] invocationList = this.pParent.pBeforeZoneCustomDrawingHandler.GetInvocationList();
					int i = 0;
					while (i < invocationList.Length)
					{
						Delegate handler = invocationList[i];
						if (handler != null)
						{
							try
							{
								((ImageView.BeforeZoneCustomDrawingHandler)handler)(ZoneIndex, Rects, Active, Selected, DC, ref CancelDefaultDrawing);
							}
							catch
							{
							}
						}
						i++;
					}
				}
				GC.KeepAlive(this);
			}

			public virtual void FireAfterZoneCustomDrawing(int ZoneIndex, object Rects, [MarshalAs(UnmanagedType.U1)] bool Active, [MarshalAs(UnmanagedType.U1)] bool Selected, IntPtr DC)
			{
				if (this.pParent.pAfterZoneCustomDrawingHandler != null)
				{
					Delegate[] invocationList = this.pParent.pAfterZoneCustomDrawingHandler.GetInvocationList();
					int i = 0;
					while (i < invocationList.Length)
					{
						Delegate handler = invocationList[i];
						if (handler != null)
						{
							try
							{
								((ImageView.AfterZoneCustomDrawingHandler)handler)(ZoneIndex, Rects, Active, Selected, DC);
							}
							catch
							{
							}
						}
						i++;
					}
				}
				GC.KeepAlive(this);
			}

			public virtual void FireActiveZoneChanged(int ZoneIndex)
			{
				if (this.pParent.pActiveZoneChangedHandler != null)
				{
					Delegate[] invocationList = this.pParent.pActiveZoneChangedHandler.GetInvocationList();
					int i = 0;
					while (i < invocationList.Length)
					{
						Delegate handler = invocationList[i];
						if (handler != null)
						{
							try
							{
								((ImageView.ActiveZoneChangedHandler)handler)(ZoneIndex);
							}
							catch
							{
							}
						}
						i++;
					}
				}
				GC.KeepAlive(this);
			}

			/// <summary>
			/// Handlers take no arguments; each one runs even if an earlier one threw.
			/// </summary>
			public virtual void FireBeforeZonesChanged()
			{
				if (this.pParent.pBeforeZonesChangedHandler != null)
				{
					Delegate[] invocationList = this.pParent.pBeforeZonesChangedHandler.GetInvocationList();
					int i = 0;
					while (i < invocationList.Length)
					{
						Delegate handler = invocationList[i];
						if (handler != null)
						{
							try
							{
								((ImageView.BeforeZonesChangedHandler)handler)();
							}
							catch
							{
							}
						}
						i++;
					}
				}
				GC.KeepAlive(this);
			}

			public virtual void FireAfterZonesChanged(int ZoneIndex, int Change)
			{
				if (this.pParent.pAfterZonesChangedHandler != null)
				{
					Delegate[] invocationList = this.pParent.pAfterZonesChangedHandler.GetInvocationList();
					int i = 0;
					while (i < invocationList.Length)
					{
						Delegate handler = invocationList[i];
						if (handler != null)
						{
							try
							{
								((ImageView.AfterZonesChangedHandler)handler)(ZoneIndex, Change);
							}
							catch
							{
							}
						}
						i++;
					}
				}
				GC.KeepAlive(this);
			}

			/// <summary>
			/// Back-reference set once by the constructor; every Fire method reads the parent's
			/// handler fields through it.
			/// </summary>
			public ImageView pParent;
		}

		/// <summary>
		/// Sink for the ICmnVisualUIHelperCallback group, built the same way as
		/// IImageViewEventsClass but reading the five callback handler fields.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class ICmnVisualUIHelperCallbackClass : CEventClass, ICmnVisualUIHelperCallback
		{
			public ICmnVisualUIHelperCallbackClass(ImageView pparent)
			{
				this.pParent = pparent;
			}
			public virtual void FireSetMessageString(string MessageString)
			{
				if (this.pParent.pSetMessageStringHandler != null)
				{
					Delegate[] invocationList = this.pParent.pSetMessageStringHandler.GetInvocationList();
					int i = 0;
					while (i < invocationList.Length)
					{
						Delegate handler = invocationList[i];
						if (handler != null)
						{
							try
							{
								((ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)handler)(MessageString);
							}
							catch
							{
							}
						}
						i++;
					}
				}
				GC.KeepAlive(this);
			}

			public virtual void FireSetHelp(int ID)
			{
				if (this.pParent.pSetHelpHandler != null)
				{
					Delegate[] invocationList = this.pParent.pSetHelpHandler.GetInvocationList();
					int i = 0;
					while (i < invocationList.Length)
					{
						Delegate handler = invocationList[i];
						if (handler != null)
						{
							try
							{
								((ICmnVisualUIHelperCallbackEvents.SetHelpHandler)handler)(ID);
							}
							catch
							{
							}
						}
						i++;
					}
				}
				GC.KeepAlive(this);
			}

			/// <summary>
			/// ToolTip is shared by ref across all handlers, so the string left by the last handler
			/// that sets it is what returns to the caller.
			/// </summary>
			public virtual void FireSetToolTip(int ID, ref string ToolTip)
			{
				if (this.pParent.pSetToolTipHandler != null)
				{
					Delegate[] invocationList = this.pParent.pSetToolTipHandler.GetInvocationList();
					int i = 0;
					while (i < invocationList.Length)
					{
						Delegate handler = invocationList[i];
						if (handler != null)
						{
							try
							{
								((ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)handler)(ID, ref ToolTip);
							}
							catch
							{
							}
						}
						i++;
					}
				}
				GC.KeepAlive(this);
			}

			/// <summary>
			/// Cancel is shared by ref across handlers, so any handler can set it and later
			/// handlers see the change before it returns to the caller.
			/// </summary>
			public virtual void FireEnterModal(ref bool Cancel)
			{
				if (this.pParent.pEnterModalHandler != null)
				{
					Delegate[] invocationList = this.pParent.pEnterModalHandler.GetInvocationList();
					int i = 0;
					while (i < invocationList.Length)
					{
						Delegate handler = invocationList[i];
						if (handler != null)
						{
							try
							{
								((ICmnVisualUIHelperCallbackEvents.EnterModalHandler)handler)(ref Cancel);
							}
							catch
							{
							}
						}
						i++;
					}
				}
				GC.KeepAlive(this);
			}

			/// <summary>
			/// No arguments; this is the pair of FireEnterModal but carries no cancel flag.
			/// </summary>
			public virtual void FireLeaveModal()
			{
				if (this.pParent.pLeaveModalHandler != null)
				{
					Delegate[] invocationList = this.pParent.pLeaveModalHandler.GetInvocationList();
					int i = 0;
					while (i < invocationList.Length)
					{
						Delegate handler = invocationList[i];
						if (handler != null)
						{
							try
							{
								((ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)handler)();
							}
							catch
							{
							}
						}
						i++;
					}
				}
				GC.KeepAlive(this);
			}

			/// <summary>
			/// Back-reference to the wrapper whose callback handler fields this sink reads.
			/// </summary>
			public ImageView pParent;
		}

		/// <summary>
		/// Sink for the IResourceProvider group, passed to Advise with pIResourceProviderClass's
		/// type GUID lookup done on IResourceProvider.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal class IResourceProviderClass : CEventClass, IResourceProvider
		{
			public IResourceProviderClass(ImageView pparent)
			{
				this.pParent = pparent;
			}
			/// <summary>
			/// Resources is passed by ref through every handler in turn. A handler that assigns it
			/// replaces what later handlers see and what the caller gets back; a handler that only
			/// reads it leaves it as it was.
			/// </summary>
			public virtual void FireGetResources(RESOURCE_TYPE Type, ref object Resources)
			{
				if (this.pParent.pGetResourcesHandler != null)
				{
					Delegate[] invocationList = this.pParent.pGetResourcesHandler.GetInvocationList();
					int i = 0;
					while (i < invocationList.Length)
					{
						Delegate handler = invocationList[i];
						if (handler != null)
						{
							try
							{
								((IResourceProviderEvents.GetResourcesHandler)handler)(Type, ref Resources);
							}
							catch
							{
							}
						}
						i++;
					}
				}
				GC.KeepAlive(this);
			}

			/// <summary>
			/// The resource object is passed by value of reference, so handlers share the same
			/// instance but cannot replace it for the caller.
			/// </summary>
			public virtual void FireResourceCreated(RESOURCE_TYPE Type, object Resource)
			{
				if (this.pParent.pResourceCreatedHandler != null)
				{
					Delegate[] invocationList = this.pParent.pResourceCreatedHandler.GetInvocationList();
					int i = 0;
					while (i < invocationList.Length)
					{
						Delegate handler = invocationList[i];
						if (handler != null)
						{
							try
							{
								((IResourceProviderEvents.ResourceCreatedHandler)handler)(Type, Resource);
							}
							catch
							{
							}
						}
						i++;
					}
				}
				GC.KeepAlive(this);
			}

			public virtual void FireResourceChanged(RESOURCE_TYPE Type, object Resource)
			{
				if (this.pParent.pResourceChangedHandler != null)
				{
					Delegate[] invocationList = this.pParent.pResourceChangedHandler.GetInvocationList();
					int i = 0;
					while (i < invocationList.Length)
					{
						Delegate handler = invocationList[i];
						if (handler != null)
						{
							try
							{
								((IResourceProviderEvents.ResourceChangedHandler)handler)(Type, Resource);
							}
							catch
							{
							}
						}
						i++;
					}
				}
				GC.KeepAlive(this);
			}

			/// <summary>
			/// Same loop and exception handling as the other resource events, driven by
			/// pResourceSelectionChangedHandler.
			/// </summary>
			public virtual void FireResourceSelectionChanged(RESOURCE_TYPE Type, object Resource)
			{
				if (this.pParent.pResourceSelectionChangedHandler != null)
				{
					Delegate[] invocationList = this.pParent.pResourceSelectionChangedHandler.GetInvocationList();
					int i = 0;
					while (i < invocationList.Length)
					{
						Delegate handler = invocationList[i];
						if (handler != null)
						{
							try
							{
								((IResourceProviderEvents.ResourceSelectionChangedHandler)handler)(Type, Resource);
							}
							catch
							{
							}
						}
						i++;
					}
				}
				GC.KeepAlive(this);
			}

			/// <summary>
			/// Back-reference to the wrapper whose resource handler fields this sink reads at fire
			/// time.
			/// </summary>
			public ImageView pParent;
		}
	}
}
