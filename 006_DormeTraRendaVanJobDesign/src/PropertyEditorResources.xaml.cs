using System.Windows;

namespace DormeTra.RendaVan.JobDesign
{
	/// <summary>
	/// The templates of the property editors and the default job item designer style.
	/// </summary>
	public partial class PropertyEditorResources : ResourceDictionary
	{
		public PropertyEditorResources()
		{
			InitializeComponent();
		}
	}
}
