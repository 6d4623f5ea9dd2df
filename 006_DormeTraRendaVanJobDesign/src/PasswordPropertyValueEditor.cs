/*
 * A property grid editor that shows a password through the PasswordEditorTemplate data template
 * from PropertyEditorResources.
 */
using System.Windows;
using System.Activities.Presentation.PropertyEditing;

namespace DormeTra.RendaVan.JobDesign
{
	public class PasswordPropertyValueEditor : PropertyValueEditor
	{
		PropertyEditorResources propertyeditorresources = new PropertyEditorResources();

		public PasswordPropertyValueEditor()
		{	// 配置输入窗口
			this.InlineEditorTemplate = propertyeditorresources["PasswordEditorTemplate"] as DataTemplate;
		}
	}
}
