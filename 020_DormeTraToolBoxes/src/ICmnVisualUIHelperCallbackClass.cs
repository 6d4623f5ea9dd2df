/*
 * Receives the ActiveX control's ICmnVisualUIHelperCallback calls and raises the matching
 * DictionaryView events. DictionaryView creates one instance in its constructor and passes it to
 * Advise as the sink. Each Fire method reads the parent's handler field at call time, takes its
 * invocation list and calls each handler in turn.
 */
using System;
using System.ComponentModel;
namespace DormeTra.ToolBoxes
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class ICmnVisualUIHelperCallbackClass : CEventClass, ICmnVisualUIHelperCallback
	{
		/// <summary>
		/// Set once by the constructor; every Fire method dereferences it to reach the current
		/// handler fields.
		/// </summary>
		public DictionaryView pParent;

		public ICmnVisualUIHelperCallbackClass(DictionaryView pparent)
		{
			pParent = pparent;
		}

		public virtual void FireSetMessageString(string MessageString)
		{
			if (pParent.pSetMessageStringHandler != null)
			{
				// GetInvocationList returns a snapshot array, so handlers added or removed while
				// firing do not change this round.
				Delegate[] invocationList = pParent.pSetMessageStringHandler.GetInvocationList();
				for (int i = 0; i < invocationList.Length; i++)
				{
					Delegate @delegate = invocationList[i];
					if (@delegate != null)
					{
						// An exception from one handler is caught and discarded, so later handlers
						// still run and the Fire method returns normally to the control.
						try
						{
							((ICmnVisualUIHelperCallbackEvents.SetMessageStringHandler)@delegate).Invoke(MessageString);
						}
						catch
						{
						}
					}
				}
			}
			GC.KeepAlive(this);
		}

		public virtual void FireSetHelp(int ID)
		{
			if (pParent.pSetHelpHandler != null)
			{
				Delegate[] invocationList = pParent.pSetHelpHandler.GetInvocationList();
				for (int i = 0; i < invocationList.Length; i++)
				{
					Delegate @delegate = invocationList[i];
					if (@delegate != null)
					{
						try
						{
							((ICmnVisualUIHelperCallbackEvents.SetHelpHandler)@delegate).Invoke(ID);
						}
						catch
						{
						}
					}
				}
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// ToolTip passes by reference through each handler in order, and the value left by the
		/// last handler goes back to the control.
		/// </summary>
		public virtual void FireSetToolTip(int ID, ref string ToolTip)
		{
			if (pParent.pSetToolTipHandler != null)
			{
				Delegate[] invocationList = pParent.pSetToolTipHandler.GetInvocationList();
				for (int i = 0; i < invocationList.Length; i++)
				{
					Delegate @delegate = invocationList[i];
					if (@delegate != null)
					{
						try
						{
							((ICmnVisualUIHelperCallbackEvents.SetToolTipHandler)@delegate).Invoke(ID, ref ToolTip);
						}
						catch
						{
						}
					}
				}
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Cancel is shared the same way, so any handler can set it and a later handler can clear
		/// it again before it returns to the control.
		/// </summary>
		public virtual void FireEnterModal(ref bool Cancel)
		{
			if (pParent.pEnterModalHandler != null)
			{
				Delegate[] invocationList = pParent.pEnterModalHandler.GetInvocationList();
				for (int i = 0; i < invocationList.Length; i++)
				{
					Delegate @delegate = invocationList[i];
					if (@delegate != null)
					{
						try
						{
							((ICmnVisualUIHelperCallbackEvents.EnterModalHandler)@delegate).Invoke(ref Cancel);
						}
						catch
						{
						}
					}
				}
			}
			GC.KeepAlive(this);
		}

		public virtual void FireLeaveModal()
		{
			if (pParent.pLeaveModalHandler != null)
			{
				Delegate[] invocationList = pParent.pLeaveModalHandler.GetInvocationList();
				for (int i = 0; i < invocationList.Length; i++)
				{
					Delegate @delegate = invocationList[i];
					if (@delegate != null)
					{
						try
						{
							((ICmnVisualUIHelperCallbackEvents.LeaveModalHandler)@delegate).Invoke();
						}
						catch
						{
						}
					}
				}
			}
			GC.KeepAlive(this);
		}
	}
}
