using System.Windows;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
	/// <summary>
	/// The templates of the built-in property editors (the job design's own are in
	/// DormeTra.RendaVan.JobDesign.PropertyEditorResources).
	/// </summary>
	internal partial class PropertyEditorResources : ResourceDictionary
	{
		public PropertyEditorResources()
		{
			InitializeComponent();
		}
	}
}
