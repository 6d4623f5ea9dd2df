/*
 * Receives the control's IDictionaryViewEvents calls and forwards them to the three dictionary
 * events on DictionaryView. It takes a snapshot of each handler list, runs every handler in turn,
 * and swallows any exception a handler throws.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
namespace DormeTra.ToolBoxes
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class IDictionaryViewEventsClass : CEventClass, IDictionaryViewEvents
	{
		public DictionaryView pParent;

		public IDictionaryViewEventsClass(DictionaryView pparent)
		{
			pParent = pparent;
		}

		/// <summary>
		/// Name and Cancel flow through all handlers by reference, so the values returned to the
		/// control are those left by the last handler.
		/// </summary>
		public virtual void FireAddDictionary(int Language, int ID, ref string Name, ref bool Cancel)
		{
			if (pParent.pAddDictionaryHandler != null)
			{
				Delegate[] invocationList = pParent.pAddDictionaryHandler.GetInvocationList();
				for (int i = 0; i < invocationList.Length; i++)
				{
					Delegate @delegate = invocationList[i];
					if (@delegate != null)
					{
						try
						{
							((DictionaryView.AddDictionaryHandler)@delegate).Invoke(Language, ID, ref Name, ref Cancel);
						}
						catch
						{
						}
					}
				}
			}
			GC.KeepAlive(this);
		}

		public virtual void FireDictionaryChanged(int Language, int ID, string Name, [MarshalAs(UnmanagedType.U1)] bool Enabled)
		{
			if (pParent.pDictionaryChangedHandler != null)
			{
				Delegate[] invocationList = pParent.pDictionaryChangedHandler.GetInvocationList();
				for (int i = 0; i < invocationList.Length; i++)
				{
					Delegate @delegate = invocationList[i];
					if (@delegate != null)
					{
						try
						{
							((DictionaryView.DictionaryChangedHandler)@delegate).Invoke(Language, ID, Name, Enabled);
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
		/// A handler that sets Cancel to true can be overridden by a later handler, because all of
		/// them share one variable.
		/// </summary>
		public virtual void FireDictionaryChanging(int Language, int ID, string Name, [MarshalAs(UnmanagedType.U1)] bool Enabled, ref bool Cancel)
		{
			if (pParent.pDictionaryChangingHandler != null)
			{
				Delegate[] invocationList = pParent.pDictionaryChangingHandler.GetInvocationList();
				for (int i = 0; i < invocationList.Length; i++)
				{
					Delegate @delegate = invocationList[i];
					if (@delegate != null)
					{
						try
						{
							((DictionaryView.DictionaryChangingHandler)@delegate).Invoke(Language, ID, Name, Enabled, ref Cancel);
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
