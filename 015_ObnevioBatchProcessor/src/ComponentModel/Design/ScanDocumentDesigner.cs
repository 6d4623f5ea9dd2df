using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using Obnevio.BatchProcessor;
using Obnevio.BatchProcessor.UI;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.ComponentModel;
using Obnevio.BatchProcessor.ComponentModel.Design;
using System.Reflection;
using Obnevio.BatchProcessor.Scanning;
using Obnevio.Project;

namespace Obnevio.BatchProcessor.ComponentModel.Design
{
	/// <summary>
	/// Provides an designer for displaying the properties of a Document.
	/// </summary>
	public class ScanDocumentDesigner : DocumentDesigner, IItemDelayLoadService, IFieldItemDesigner, IFieldVerbDesigner
	{
		/// <summary>
		/// Tab index returned by SelectedCategory whenever the ShowFieldsTab UI setting is on, so
		/// the fields tab is always the first tab in that case.
		/// </summary>
		internal const int FieldsTabIndex = 0;

		/// <summary>
		/// Set true between OnBeforeSelected and OnAfterSelected and again in OnLostSelection,
		/// bracketing each selection change.
		/// </summary>
		private bool suspendUpdate = false;

		/// <summary>
		/// Constructs a ScanDocumentDesigner object.
		/// </summary>
		public ScanDocumentDesigner()
			: base()
		{
			// Registered in the constructor so template lists can be requested through
			// IItemDelayLoadService as soon as the designer exists.
			base.AddService(typeof(IItemDelayLoadService), this);
		}

		/// <summary>
		/// Indicates whether this designer defines its own theme
		/// </summary>
		public override bool SupportCustomTheme
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gets the custom theme for this designer
		/// </summary>
		public override BPTheme CustomTheme
		{
			get
			{
				return theme;
			}
		}

		/// <summary>
		/// Called when the value of a property is changed internally.
		/// 
		/// Internal properties are those whose changes should not be persisted.
		/// </summary>
		/// <param name="propertyName">The name of the property changed.</param>
		/// <param name="oldValue">The old value of the property.</param>
		/// <param name="newValue">The new value of the property.</param>
		protected override void OnPropertyChanged(string propertyName, object oldValue, object newValue)
		{
			// Template changes are routed separately so an empty template can be replaced by the
			// full template instead of the change being passed on unchanged.
			if (propertyName == "Template")
			{
				ProcessTemplatePropertyChanged(propertyName, newValue, oldValue);
			}
			else
			{
				base.OnPropertyChanged (propertyName, oldValue, newValue);
			}
		}

		/// <summary>
		/// The title for the property viewer. 
		/// </summary>
		public override string PropertyViewerTitle 
		{
			get
			{
				return Resources.DocumentProperties;
			}
		}

		/// <summary>
		/// Gets/Sets the selected category in the tabbed categories.
		/// </summary>
		public override int SelectedCategory
		{
			get
			{
				// With ShowFieldsTab on, any stored selection is ignored and the fields tab is
				// always shown first; the setter still stores the value for when the setting is
				// off.
				return ScanSession.CurrentSettings.GetUISetting(ScanningUISettings.ShowFieldsTab) ? FieldsTabIndex : base.SelectedCategory;
			}
			set
			{
				base.SelectedCategory = value;
			}
		}

		/// <summary>
		/// Stop updating the image
		/// </summary>
		/// <returns></returns>
		protected override bool OnBeforeSelected()
		{
			// Set before the base call so the flag is already raised while the base class handles
			// the selection change.
			suspendUpdate = true;

			return base.OnBeforeSelected();
		}

		/// <summary>
		/// Resume updating the image
		/// </summary>
		protected override void OnAfterSelected()
		{
			try
			{
				base.OnAfterSelected();
				// Cleared only after the base call succeeds; if it throws, the flag stays true and
				// the zoom is not restored.
				suspendUpdate = false;

				// The zoom is restored only when the viewer supports IExtendedImageViewer; other
				// viewers keep their own zoom.
				var iv = BPManager.Instance.ImageViewer as IExtendedImageViewer;
				if (iv != null)
					iv.ImageControl.Zoom = ScanSettings.Current.DisplaySettings.ImageZoom;
			}
			catch (Exception ex)
			{
				BaseProject.ShowErrorMessage(ex);
			}
		}

		/// <summary>
		/// Stop updating the image
		/// </summary>
		protected override void OnLostSelection()
		{
			// Raised before the base call so the flag is already set while the selection is being
			// lost.
			suspendUpdate = true;

			base.OnLostSelection();

			// The zoom is saved here and read back in OnAfterSelected, so a zoom change survives
			// moving to another item and returning.
			try
			{
				var iv = BPManager.Instance.ImageViewer as IExtendedImageViewer;
				if (iv != null)
					ScanSettings.Current.DisplaySettings.ImageZoom = iv.ImageControl.Zoom;
			}
			catch (Exception ex)
			{
				BaseProject.ShowErrorMessage(ex);
			}
		}

		/// <summary>
		/// Called when the Template property has changed to determine
		/// how template properties flow.
		/// </summary>
		/// <param name="propertyName">The property name.</param>
		/// <param name="newValue">The new value of the Template property.</param>
		/// <param name="oldValue">The old value of the Template property.</param>
		protected virtual void ProcessTemplatePropertyChanged(string propertyName, object newValue, object oldValue)
		{
			Document document = BPManager.Instance.CurrentItem as Document;
			// The full template is filled in only when the current item is a Document whose
			// template is empty; otherwise, including when the item is not a Document, the change
			// goes to the base handler.
			if ((document != null) && (document.Template.Count == 0))
			{
				// If newValue is not TemplateProperties, the "as" cast passes null to
				// GetFullTemplate.
				document.Template = TemplateDesignHelper.GetFullTemplate(newValue as TemplateProperties);
			}
			else
			{
				base.OnPropertyChanged (propertyName, oldValue, newValue);
			}
		}

		#region IItemDelayLoadService Members

		object IItemDelayLoadService.GetDelayLoadedData(object requestData)
		{
			// Only the "Template" request returns data; any other string gives null, and a
			// non-string requestData makes the cast throw.
			if ((string)requestData == "Template")
			{
				return TemplateDesignHelper.GetTemplates();
			}
			else return null;
		}

		#endregion IItemDelayLoadService Members

		#region Protected properties

		/// <summary>
		/// Indicates whether a property is read-only. 
		/// 
		/// A read-only property cannot be changed.
		/// </summary>
		/// <param name="property">The name of a property.</param>
		/// <returns>True if the property is read only (cannot be modified), false otherwise.</returns>
		public override bool IsPropertyReadOnly(PropertyInfo property)
		{
			// Each listed property is read-only when its document-level protection flag is set or
			// when scanning into an existing document.
			if (property.Name == "Template")
				return ScanSettings.Current.IsItemProtected(ProtectedItems.DocumentTemplate) || ScanSettings.Current.ScanningIntoDocument;
			else if (property.Name == "Volume")
				return ScanSettings.Current.IsItemProtected(ProtectedItems.DocumentVolume) || ScanSettings.Current.ScanningIntoDocument;
			else if (property.Name == "Name")
				return ScanSettings.Current.IsItemProtected(ProtectedItems.DocumentName) || ScanSettings.Current.ScanningIntoDocument;
			else
				return base.IsPropertyReadOnly (property);
		}

		#endregion

		#region IFieldItemDesigner Members
		/// <summary>
		/// Called when field is selected from the Edit Fields tab.
		/// </summary>
		/// <param name="field">Selected field</param>
		/// <param name="fieldValue">Field array that contains the value of selected field</param>
		void IFieldItemDesigner.NotifyFieldSelected(FieldProperties field, object[] fieldValue)
		{
		}

		bool IFieldItemDesigner.IsFieldReadOnly(FieldProperties field)
		{
			// When scanning into a document, editing needs the WriteLink right; otherwise it needs
			// WriteField.
			return ScanSettings.Current.ScanningIntoDocument ? !field.HasRight(FieldSecurity.WriteLink) : !field.HasRight(FieldSecurity.WriteField);
		}

		bool IFieldItemDesigner.IsFieldHidden(FieldProperties field)
		{
			return !field.HasRight(FieldSecurity.ReadField);
		}

		IList<FieldProperties> IFieldItemDesigner.SortFields(IEnumerable<FieldProperties> fields)
		{
			// Fields keep their incoming order; the list is a new copy, so the caller can change
			// it without changing the source.
			return new List<FieldProperties>(fields);
		}
		#endregion // IFieldItemDesigner Members

		#region IFieldVerbDesigner Members
		/// <summary>
		/// Returns the FieldVerbHelper object
		/// </summary>
		protected virtual FieldVerbHelper FieldVerbHelper
		{
			get
			{
				// A new helper is created on every access, so Verbs and VerbImages each build
				// their own instance.
				return FieldVerbHelper.Create(this.Item, this);
			}
		}

		FieldVerbCollection IFieldVerbDesigner.Verbs
		{
			get
			{
				return this.FieldVerbHelper.Verbs;
			}
		}

		IDictionary<string, Image> IFieldVerbDesigner.VerbImages
		{
			get
			{
				return this.FieldVerbHelper.VerbImages;
			}
		}
		#endregion // IFieldVerbDesigner Members

		#region Private data
		/// <summary>
		/// A single static theme is shared by all instances of this designer.
		/// </summary>
		private static ScanDocumentTheme theme = new ScanDocumentTheme();
		#endregion
	}
}
