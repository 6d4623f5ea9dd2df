namespace Obnevio.BatchProcessor.Scanning.Basic
{
	/// <summary>
	/// Scanner enhancement to enable/disable
	/// </summary>
	public enum Enhancements
	{
		/// <summary>
		/// The order of the members sets their implicit values, starting with Deskew = 0;
		/// reordering them changes those values.
		/// </summary>
		Deskew,
		Despeckle,
		AutoRotate,
		FixedRotate,
		Invert,
		BlankPage,
		HLineRemoval,
		VLineRemoval,
	}
}
