using System.Collections.Generic;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.BatchProcessor.Scanning;
using System.Reflection;
using System.Drawing;
using Obnevio.BatchProcessor.ComponentModel.Design;
using Obnevio.ComponentModel;
using Obnevio.BatchProcessor;

namespace Obnevio.BatchProcessor.ComponentModel.Design
{
	/// <summary>
	/// Displays ScanningDocumentProperties properties
	/// </summary>
	public class ScanningDocumentPropertiesDesigner : BPTypedItemDesigner<ScanningDocumentProperties>, IItemDelayLoadService, IFieldItemDesigner, IFieldVerbDesigner
	{
		/// <summary>
		/// Constructs a ScanningDocumentPropertiesDesigner object
		/// </summary>
		public ScanningDocumentPropertiesDesigner()
			:base()
		{
			// Registered in the constructor so template lists can be delay-loaded from the start.
			base.AddService(typeof(IItemDelayLoadService), this);
		}

		/// <summary>
		/// Indicates whether this designer defines it's own theme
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
		/// Gets and sets the currently selected property
		/// </summary>
		public override string SelectedProperty
		{
			get
			{
				// The getter always returns "DocumentName", whatever value was set, so this
				// property is the one selected each time.
				return "DocumentName";
			}
			set
			{
				base.SelectedProperty = value;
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
				return Resources.DefaultDocumentProperties;
			}
		}

		/// <summary>
		/// Called when a property is validated by calling ValidateItem
		/// </summary>
		/// <param name="property"></param>
		/// <param name="newValue"></param>
		/// <param name="validationErrors"></param>
		/// <returns></returns>
		protected override bool OnValidateProperty(string property, object newValue, List<string> validationErrors)
		{
			if (property == "Name" || property == "DocumentName")
			{
				string errorMessage;
				// A name that fails Document.ValidateName adds its message to the errors; the base
				// validation runs in both cases.
				if (!Document.ValidateName((string)newValue, out errorMessage))
					validationErrors.Add(errorMessage);
			}
			return base.OnValidateProperty(property, newValue, validationErrors);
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
            // The cast assumes the current session is a ScanSession; any other session type throws
            // InvalidCastException.
            ScanSession session = (ScanSession)BPManager.Instance.CurrentSession;
            // The full template is filled in only when the session's default template is empty;
            // otherwise the change goes to the base handler.
            if (session.DocumentProperties.Template.Count == 0)
            {
                session.DocumentProperties.Template = TemplateDesignHelper.GetFullTemplate(newValue as TemplateProperties);
            }
            else
            {
                base.OnPropertyChanged(propertyName, oldValue, newValue);
            }
        }

		/// <summary>
		/// Indicates whether a property is read-only. 
		/// 
		/// A read-only property cannot be changed.
		/// </summary>
		/// <param name="property">The name of a property.</param>
		/// <returns>True if the property is read only (cannot be modified), false otherwise.</returns>
		public override bool IsPropertyReadOnly(PropertyInfo property)
		{
			// Same rule as on documents, but using the Default* protection flags; FolderPath uses
			// DefaultFolderPath.
			if (property.Name == "Template")
				return ScanSettings.Current.IsItemProtected(ProtectedItems.DefaultDocumentTemplate) || ScanSettings.Current.ScanningIntoDocument;
			else if (property.Name == "Volume")
				return ScanSettings.Current.IsItemProtected(ProtectedItems.DefaultDocumentVolume) || ScanSettings.Current.ScanningIntoDocument;
			else if (property.Name == "DocumentName")
				return ScanSettings.Current.IsItemProtected(ProtectedItems.DefaultDocumentName) || ScanSettings.Current.ScanningIntoDocument;
			else if (property.Name == "FolderPath")
				return ScanSettings.Current.IsItemProtected(ProtectedItems.DefaultFolderPath) || ScanSettings.Current.ScanningIntoDocument;
			else if (property.Name == "Signature")
				return false;
			else
				return base.IsPropertyReadOnly (property);
		}

		#region IItemDelayLoadService Members

		object IItemDelayLoadService.GetDelayLoadedData(object requestData)
		{
			if ((string)requestData == "Template")
			{
				return TemplateDesignHelper.GetTemplates();
			}
			else return null;
		}

		#endregion IItemDelayLoadService Members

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
			// Incoming order is kept and returned as a new list.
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
		private static DocumentPropertiesTheme theme = new DocumentPropertiesTheme();
		#endregion
	}
}
