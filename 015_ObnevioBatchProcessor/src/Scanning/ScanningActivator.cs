using Obnevio.Project;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.ComponentModel;

namespace Obnevio.BatchProcessor.Scanning
{
	/// <summary>
	/// Has no members beyond an empty constructor.
	/// </summary>
	public class ScanningActivator
	{
        /// <summary>
        /// Creates an instance of ScanningActivator
        /// </summary>
        public ScanningActivator()
		{
		}
	}
}
