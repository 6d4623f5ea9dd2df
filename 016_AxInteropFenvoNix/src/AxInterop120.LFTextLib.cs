using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace AxInterop.FenvoNix
{
	/// <summary>
	//This class contains  TextModeChange event parameters
	/// </summary>
	public class _DLFTextEvents_TextModeChangeEvent
	{
		/// <summary>
		/// The mode is kept as the raw uint from the component, with no check on its range.
		/// </summary>
		public uint dwMode;
		public _DLFTextEvents_TextModeChangeEvent(uint dwMode)
		{
			this.dwMode = dwMode;
		}
	}

	/// <summary>
	//This class contains  TextModeRequest event parameters
	/// </summary>
	public class _DLFTextEvents_TextModeRequestEvent
	{
		public uint dwMode;
		public _DLFTextEvents_TextModeRequestEvent(uint dwMode)
		{
			this.dwMode = dwMode;
		}
	}

	/// <summary>
	//This class contains  TextEditing event parameters
	/// </summary>
	public class _DLFTextEvents_TextEditingEvent
	{
		public bool bModified;
		public _DLFTextEvents_TextEditingEvent(bool bModified)
		{
			this.bModified = bModified;
		}
	}

	/// <summary>
	//This class contains  ContextSelection event parameters
	/// </summary>
	public class _DLFTextEvents_ContextSelectionEvent
	{
		public int nID;
		public _DLFTextEvents_ContextSelectionEvent(int nID)
		{
			this.nID = nID;
		}
	}

	/// <summary>
	//This class contains  NewAnnotation event parameters
	/// </summary>
	public class _DLFTextEvents_NewAnnotationEvent
	{
		/// <summary>
		/// The fields are public and writable, so a handler can change them, and any handler that
		/// runs after it sees the changed values.
		/// </summary>
		public int nID;
		public uint dwStyle;
		public int nStart;
		public int nEnd;
		public bool bLinkToImage;
		public _DLFTextEvents_NewAnnotationEvent(int nID, uint dwStyle, int nStart, int nEnd, bool bLinkToImage)
		{
			this.nID = nID;
			this.dwStyle = dwStyle;
			this.nStart = nStart;
			this.nEnd = nEnd;
			this.bLinkToImage = bLinkToImage;
		}
	}

	/// <summary>
	//This class contains  DeleteAnnotationRequest event parameters
	/// </summary>
	public class _DLFTextEvents_DeleteAnnotationRequestEvent
	{
		/// <summary>
		/// bUIPrompt is forwarded exactly as the component set it; this class does not act on it.
		/// </summary>
		public int nID;
		public bool bUIPrompt;
		public _DLFTextEvents_DeleteAnnotationRequestEvent(int nID, bool bUIPrompt)
		{
			this.nID = nID;
			this.bUIPrompt = bUIPrompt;
		}
	}

	/// <summary>
	//This class contains  AnnotationColorRequest event parameters
	/// </summary>
	public class _DLFTextEvents_AnnotationColorRequestEvent
	{
		public int nID;
		public uint defColor;
		public _DLFTextEvents_AnnotationColorRequestEvent(int nID, uint defColor)
		{
			this.nID = nID;
			this.defColor = defColor;
		}
	}

	/// <summary>
	//This class contains  TextFindResult event parameters
	/// </summary>
	public class _DLFTextEvents_TextFindResultEvent
	{
		public uint dwEventType;
		public bool bReverseFind;
		public int nMin;
		public int nMax;
		public _DLFTextEvents_TextFindResultEvent(uint dwEventType, bool bReverseFind, int nMin, int nMax)
		{
			this.dwEventType = dwEventType;
			this.bReverseFind = bReverseFind;
			this.nMin = nMin;
			this.nMax = nMax;
		}
	}

	/// <summary>
	//This class contains  CriticalError event parameters
	/// </summary>
	public class _DLFTextEvents_CriticalErrorEvent
	{
		public int err;
		public _DLFTextEvents_CriticalErrorEvent(int err)
		{
			this.err = err;
		}
	}

	/// <summary>
	//This class contains  AnnotationSelected event parameters
	/// </summary>
	public class _DLFTextEvents_AnnotationSelectedEvent
	{
		public int nID;
		public _DLFTextEvents_AnnotationSelectedEvent(int nID)
		{
			this.nID = nID;
		}
	}

	/// <summary>
	/// Sink object handed to the control's connection point: the component calls these methods and
	/// each one wraps its arguments and forwards them to the hosting AxLFText.
	/// ClassInterfaceType.None keeps COM from getting an extra class interface, so calls arrive
	/// only through _DLFTextEvents.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class AxLFTextEventMulticaster : Interop.FenvoNix._DLFTextEvents
	{
		/// <summary>
		/// Every notification is raised on this control, which is also passed as the sender, so
		/// handlers see the hosting control and not this sink.
		/// </summary>
		private AxLFText parent;
		public AxLFTextEventMulticaster(AxLFText parent)
		{
			this.parent = parent;
		}
		/// <summary>
		/// Each method builds a fresh argument object for each call, so data from one notification
		/// never carries into the next one.
		/// </summary>
		public virtual void TextModeChange(uint dwMode)
		{
			_DLFTextEvents_TextModeChangeEvent e = new _DLFTextEvents_TextModeChangeEvent(dwMode);
			parent.RaiseOnTextModeChange(parent, e);
		}
		public virtual void TextModeRequest(uint dwMode)
		{
			_DLFTextEvents_TextModeRequestEvent e = new _DLFTextEvents_TextModeRequestEvent(dwMode);
			parent.RaiseOnTextModeRequest(parent, e);
		}
		public virtual void TextEditing(bool bModified)
		{
			_DLFTextEvents_TextEditingEvent e = new _DLFTextEvents_TextEditingEvent(bModified);
			parent.RaiseOnTextEditing(parent, e);
		}
		public virtual void ContextSelection(int nID)
		{
			_DLFTextEvents_ContextSelectionEvent e = new _DLFTextEvents_ContextSelectionEvent(nID);
			parent.RaiseOnContextSelection(parent, e);
		}
		/// <summary>
		/// Arguments are copied into the event object in the same order the component supplies
		/// them; reordering the constructor parameters would silently swap nStart and nEnd, since
		/// both are ints.
		/// </summary>
		public virtual void NewAnnotation(int nID, uint dwStyle, int nStart, int nEnd, bool bLinkToImage)
		{
			_DLFTextEvents_NewAnnotationEvent e = new _DLFTextEvents_NewAnnotationEvent(nID, dwStyle, nStart, nEnd, bLinkToImage);
			parent.RaiseOnNewAnnotation(parent, e);
		}
		public virtual void DeleteAnnotationRequest(int nID, bool bUIPrompt)
		{
			_DLFTextEvents_DeleteAnnotationRequestEvent e = new _DLFTextEvents_DeleteAnnotationRequestEvent(nID, bUIPrompt);
			parent.RaiseOnDeleteAnnotationRequest(parent, e);
		}
		/// <summary>
		/// The component passes its default colour as a raw uint, not a System.Drawing.Color, so
		/// handlers must convert it themselves.
		/// </summary>
		public virtual void AnnotationColorRequest(int nID, uint defColor)
		{
			_DLFTextEvents_AnnotationColorRequestEvent e = new _DLFTextEvents_AnnotationColorRequestEvent(nID, defColor);
			parent.RaiseOnAnnotationColorRequest(parent, e);
		}
		/// <summary>
		/// FontRequest carries no details, so a plain EventArgs is passed and handlers get nothing
		/// beyond the sender.
		/// </summary>
		public virtual void FontRequest()
		{
			EventArgs e = new EventArgs();
			parent.RaiseOnFontRequest(parent, e);
		}
		/// <summary>
		/// dwEventType, nMin and nMax are passed through unchanged; this layer neither checks nor
		/// normalises the range, even when bReverseFind is set.
		/// </summary>
		public virtual void TextFindResult(uint dwEventType, bool bReverseFind, int nMin, int nMax)
		{
			_DLFTextEvents_TextFindResultEvent e = new _DLFTextEvents_TextFindResultEvent(dwEventType, bReverseFind, nMin, nMax);
			parent.RaiseOnTextFindResult(parent, e);
		}
		/// <summary>
		/// The error code is forwarded as is; the sink adds no handling, so any response is up to
		/// handlers on the parent control.
		/// </summary>
		public virtual void CriticalError(int err)
		{
			_DLFTextEvents_CriticalErrorEvent e = new _DLFTextEvents_CriticalErrorEvent(err);
			parent.RaiseOnCriticalError(parent, e);
		}
		public virtual void AnnotationSelected(int nID)
		{
			_DLFTextEvents_AnnotationSelectedEvent e = new _DLFTextEvents_AnnotationSelectedEvent(nID);
			parent.RaiseOnAnnotationSelected(parent, e);
		}
	}

	/// <summary>
	/// Represents the method that will handle the AnnotationColorRequest event.
	/// </summary>
	public delegate void _DLFTextEvents_AnnotationColorRequestEventHandler(object sender, _DLFTextEvents_AnnotationColorRequestEvent e);

	/// <summary>
	/// Represents the method that will handle the AnnotationSelected event.
	/// </summary>
	public delegate void _DLFTextEvents_AnnotationSelectedEventHandler(object sender, _DLFTextEvents_AnnotationSelectedEvent e);

	/// <summary>
	/// Represents the method that will handle the ContextSelection event.
	/// </summary>
	public delegate void _DLFTextEvents_ContextSelectionEventHandler(object sender, _DLFTextEvents_ContextSelectionEvent e);

	/// <summary>
	/// Represents the method that will handle the CriticalError event.
	/// </summary>
	public delegate void _DLFTextEvents_CriticalErrorEventHandler(object sender, _DLFTextEvents_CriticalErrorEvent e);

	/// <summary>
	/// Represents the method that will handle the DeleteAnnotationRequest event.
	/// </summary>
	public delegate void _DLFTextEvents_DeleteAnnotationRequestEventHandler(object sender, _DLFTextEvents_DeleteAnnotationRequestEvent e);

	/// <summary>
	/// Represents the method that will handle the NewAnnotation event.
	/// </summary>
	public delegate void _DLFTextEvents_NewAnnotationEventHandler(object sender, _DLFTextEvents_NewAnnotationEvent e);

	/// <summary>
	/// Represents the method that will handle the TextEditing event.
	/// </summary>
	public delegate void _DLFTextEvents_TextEditingEventHandler(object sender, _DLFTextEvents_TextEditingEvent e);

	/// <summary>
	/// Represents the method that will handle the TextFindResult event.
	/// </summary>
	public delegate void _DLFTextEvents_TextFindResultEventHandler(object sender, _DLFTextEvents_TextFindResultEvent e);

	/// <summary>
	/// Represents the method that will handle the TextModeChange event.
	/// </summary>
	public delegate void _DLFTextEvents_TextModeChangeEventHandler(object sender, _DLFTextEvents_TextModeChangeEvent e);

	/// <summary>
	/// Represents the method that will handle the TextModeRequest event.
	/// </summary>
	public delegate void _DLFTextEvents_TextModeRequestEventHandler(object sender, _DLFTextEvents_TextModeRequestEvent e);
}
