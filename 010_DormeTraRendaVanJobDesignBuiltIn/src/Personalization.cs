namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
	/// <summary>
	/// How the designer presents itself: in developer mode the engine's own names (converter
	/// names, type names, all properties) are shown instead of the display texts.
	/// </summary>
	public static class Personalization
	{
		public static bool DeveloperMode { get; set; }
	}
}
