using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;

namespace Obnevio.BatchProcessor.Runtime
{
    /// <summary>
	/// This class is a wrapper around AsyncResult.  It keeps track of each of the
	/// asynchronous sending threads and allows control on the number of
	/// simultaneous sending threads, as well as knowing exactly when the thread
	/// is done.  It also allows remoting to clean up the app-domain when
	/// only async-remoting calls are being used.  (When only async-remoting calls
	///	are used, the default cleanup mechanism is not called.)
	/// </summary>
	internal class SendThreadManager
	{
		#region Class Data

		/// <summary>
		/// Default of two concurrent sends. Zero or a negative value means no send ever starts.
		/// </summary>
		private int maxThreads = 2;
		private bool isBusy = false;
		List<IAsyncResult> sendThreads = new List<IAsyncResult>();

		#endregion Class Data

		#region Properties

		/// <summary>
		/// Gets or sets the maximum number of threads that can be running at one time.
		/// </summary>
		public int MaxThreadCount
		{
			get { return this.maxThreads; }
			// Lowering the limit does not stop sends already running. HasThreadsAvailable stays
			// false until enough of them finish.
			set { this.maxThreads = value; }
		}

		/// <summary>
		/// Gets whether there are threads currently available to start.
		/// </summary>
		public bool HasThreadsAvailable
		{
			get { return this.sendThreads.Count < this.maxThreads; }
		}

		/// <summary>
		/// Gets the count of the number of threads currently in use.
		/// </summary>
		public int SendingThreadCount
		{
			get { return this.sendThreads.Count; }
		}

		/// <summary>
		/// Gets whether the SendThreadManager is running any sending threads.
		/// </summary>
		public bool IsBusy
		{
			get { return this.isBusy; }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Start sending a document.
		/// </summary>
		/// <param name="documentData">Information relevant to making a remoting call to another process.</param>
		/// <param name="sendDel">The remoting call delegate.</param>
		public void SendDocument(CompleteDocumentData documentData, SendDocumentDelegate sendDel)
		{
			// When the limit is reached, the call returns without sending and gives no signal.
			// HasThreadsAvailable lets a caller check first.
			if (this.sendThreads.Count < this.maxThreads)
			{
				// Add it to the array of busy threads.
				lock (this.sendThreads)
				{
					// Start running the asynchronous thread.
					IAsyncResult ar = sendDel.BeginInvoke(documentData, new AsyncCallback(DoneSendingDocument), null);
					// IsBusy turns true as each send is recorded and turns false only when the
					// list empties.
					this.isBusy = true;
					this.sendThreads.Add(ar);
				}
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread, so the list is touched only under its lock.
		/// </summary>
		private void DoneSendingDocument(IAsyncResult ar)
		{
			// Release the asynchronous thread.
			SendDocumentDelegate del = (SendDocumentDelegate)((AsyncResult)ar).AsyncDelegate;
			// Every BeginInvoke needs a matching EndInvoke to release the async call.
			try
			{
				del.EndInvoke(ar);
			}
			catch (Exception ex)
			{
				// A failed send is reported and still releases its slot below.
				Obnevio.Project.BaseProject.ShowErrorMessage(ex);
			}
			lock (this.sendThreads)
			{
				// Remove it from the array of busy threads.
				this.sendThreads.Remove(ar);
				if (this.sendThreads.Count == 0)
				{
                    this.isBusy = false;
				}
			}
		}

		#endregion Methods
	}
}
