using System;
using Obnevio.BatchProcessor.Scanning;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.Project;
using System.Reflection;

namespace Obnevio.BatchProcessor.ComponentModel.Design
{
	class ScanningFolderDesigner : FolderDesigner
	{
		/// <summary>
		/// Indicates whether a property is read-only. 
		/// 
		/// A read-only property cannot be changed.
		/// </summary>
		/// <param name="property">The name of a property.</param>
		/// <returns>True if the property is read only (cannot be modified), false otherwise.</returns>
		public override bool IsPropertyReadOnly(PropertyInfo property)
		{
			// A folder's Name is read-only when FolderPaths is protected or when scanning into a
			// document.
			if (property.Name == "Name")
				return ScanSettings.Current.IsItemProtected(ProtectedItems.FolderPaths) || ScanSettings.Current.ScanningIntoDocument;
			else
				return base.IsPropertyReadOnly (property);
		}

		/// <summary>
		/// When the name of a folder changes, since we don't know the name of folders in the UI
		/// until they're shown, we need to mark documents are modified so that when they are showed
		/// later the new folder names are displayed 
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="oldValue"></param>
		/// <param name="newValue"></param>
		protected override void OnPropertyChanged(string propertyName, object oldValue, object newValue)
		{
			if (propertyName == "Name")
			{
				// Every document in the folder is marked modified and saved, so the new folder
				// name is shown when it is displayed later.
				foreach (Document document in base.Item)
				{
					try
					{
						document.MarkModified();
						
						// This is a direct cast, so a document that does not implement
						// IStorageItem throws here instead of giving null; the throw is caught
						// below.
						IStorageItem item = (IStorageItem)document; 
						if (item != null) 
						{ 
							item.Save(); 
						}
					}
					catch (Exception ex)
					{
						// A failure on one document is reported, and the loop goes on with the
						// remaining documents.
						BaseProject.ShowErrorMessage(ex, true);
					}
				}
			}
			// The base handler runs for every property, after the documents have been saved.
			base.OnPropertyChanged(propertyName, oldValue, newValue);
		}
	}
}
