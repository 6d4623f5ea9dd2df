using Obnevio.BatchProcessor.ComponentModel;

namespace Obnevio.BatchProcessor.Runtime
{
	/// <summary>
	/// Contains data needed to send a document.
	/// </summary>
	internal class CompleteDocumentData
	{
		/// <summary>
		/// Bundled so the send delegate takes one argument through BeginInvoke.
		/// </summary>
		public Document document;
		public string documentXml;
		public bool isResuming;
	}
}
