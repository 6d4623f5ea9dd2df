using Obnevio.BatchProcessor.Runtime;

namespace Obnevio.BatchProcessor.Scanning
{
	/// <summary>
	/// Indicates the type of scanning application this is.
	/// </summary>
	public enum ScanningApplicationType
	{
		/// <summary>
		/// The standard scanning application.
		/// </summary>
		Standard = 0,

		/// <summary>
		/// Basic Scanning, no properties, one scan point...
		/// </summary>
		Basic = 1,

		/// <summary>
		/// The Intuition scanning application.
		/// </summary>
		Intuition = 2
	}
}
