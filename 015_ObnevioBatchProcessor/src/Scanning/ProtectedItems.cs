using System;

namespace Obnevio.BatchProcessor.Scanning
{
	/// <summary>
	/// Indicates which parts of the user interface are protected by enforced settings.
	/// </summary>
	[Flags]
	public enum ProtectedItems
	{
		/// <summary>
		/// No protected items.
		/// </summary>
		None = 0,

		/// <summary>
		/// Default document template is protected.
		/// </summary>
		DefaultDocumentTemplate = 0x0001,

		/// <summary>
		/// Default document name is protected.
		/// </summary>
		DefaultDocumentName = 0x0002,

		/// <summary>
		/// Default document volume is protected.
		/// </summary>
		DefaultDocumentVolume = 0x0004,

		/// <summary>
		/// Default folder path is protected.
		/// </summary>
		DefaultFolderPath = 0x0008,

		/// <summary>
		/// Document template is protected
		/// </summary>
		DocumentTemplate = 0x0010,

		/// <summary>
		/// Document name is protected
		/// </summary>
		DocumentName = 0x0020,

		/// <summary>
		/// Document volume is protected
		/// </summary>
		DocumentVolume = 0x0040,

		/// <summary>
		/// Folder paths are protected
		/// </summary>
		FolderPaths = 0x0080
	};
}
