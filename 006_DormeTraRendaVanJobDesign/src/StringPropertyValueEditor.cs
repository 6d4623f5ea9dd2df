using System.Windows;
using System.Activities.Presentation.PropertyEditing;

namespace DormeTra.RendaVan.JobDesign
{
	/// <summary>
	/// Inline text editor showing the property's HintText and ToolTipText (an EditBox).
	/// </summary>
	public class StringPropertyValueEditor : PropertyValueEditor
	{
		PropertyEditorResources propertyeditorresources = new PropertyEditorResources();

		public StringPropertyValueEditor()
		{
			this.InlineEditorTemplate = propertyeditorresources["StringEditorTemplate"] as DataTemplate;
		}
	}
}
