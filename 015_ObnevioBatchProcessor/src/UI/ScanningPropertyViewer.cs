/*
 * Shows the properties of scanning session items, remembering for each item type the last category
 * and property the user picked, and uses those picks plus ScanSettings.Current to choose which tab
 * to show and where keyboard focus lands when an item is set. The two selection handlers write
 * into dictionaries keyed by ItemType, and SetItem reads them back, hides unneeded document tabs,
 * then focuses the chosen property's edit control, the process list or the session tree. The
 * session tree's StoleFocus event applies similar focus rules again when the tree takes focus and
 * the current item has not changed.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Obnevio.BatchProcessor.UI
{
    public class ScanningPropertyViewer : PropertyViewer
    {
        /// <summary>
        /// Keeps track of the user selection of the category.
        /// </summary>
        private Dictionary<SessionItemType, string> selectedCategories = new Dictionary<SessionItemType, string>();

        /// <summary>
        /// Keeps track of the user selection of the property.
        /// </summary>
        private Dictionary<SessionItemType, string> selectedProperties = new Dictionary<SessionItemType, string>();

        /// <summary>
        /// Gets or sets the property.
        /// </summary>
        private ISessionItem Item
        {
            // The cast gives null when the base item is not an ISessionItem, which is why every
            // handler checks Item for null before reading ItemType.
            get { return base.Item as ISessionItem; }
            set { base.Item = value; }
        }

        /// <summary>
        /// Initializes a new instance of ScanningPropertyViewer.
        /// </summary>
        public ScanningPropertyViewer()
        {
            // The StoleFocus handler is attached only if the session tree viewer already exists
            // when this viewer is built.
            if (BPManager.Instance.SessionTreeViewer != null)
            {
                BPManager.Instance.SessionTreeViewer.StoleFocus += new EventHandler<Obnevio.EventArgs<Control>>(SessionTreeViewer_StoleFocus);
            }
            this.PropertiesControl.CategoryChanged += new EventHandler(PropertiesControl_CategoryChanged);
            this.PropertiesControl.SelectedPropertyChanged += new EventHandler<ChangedEventArgs<Obnevio.UI.Properties.PropertyEditPanel>>(PropertiesControl_SelectedPropertyChanged);
        }

        private void PropertiesControl_SelectedPropertyChanged(object sender, ChangedEventArgs<Obnevio.UI.Properties.PropertyEditPanel> e)
        {
            if(this.Item != null)
            {
                // A cleared selection stores null for the item type; SetItem may later read that
                // null as a category name and then skips SelectProperty because of its
                // IsNullOrEmpty check.
                string panelName = e.NewValue == null ? null : e.NewValue.PropertyInfo.Name; // update user selection
                // One entry per item type, so the most recent choice for that type wins.
                if(!selectedProperties.ContainsKey(Item.ItemType))
                {
                    selectedProperties.Add(Item.ItemType, panelName);
                }
                else
                {
                    selectedProperties[Item.ItemType] = panelName;
                }
            }
        }

        private void PropertiesControl_CategoryChanged(object sender, System.EventArgs e)
        {
            if(this.Item != null)
            {
                // update user selection
                if(!selectedCategories.ContainsKey(Item.ItemType))
                {
                    // The category is read from the control at event time, after it has already
                    // changed.
                    selectedCategories.Add(Item.ItemType, this.PropertiesControl.SelectedCategory);
                }
                else
                {
                    selectedCategories[Item.ItemType] = this.PropertiesControl.SelectedCategory;
                }
            }
        }

        private void SessionTreeViewer_StoleFocus(object sender, Obnevio.EventArgs<Control> e)
        {
            // The event can arrive after the current item has moved on; comparing references keeps
            // focus from jumping into a stale item's properties.
            if (BPManager.Instance.CurrentItem != this.Item) // skip if item changed before this executes
            {
                return;
            }
            // FocusOnSelectedProperty dereferences SelectedProperty without a check, so it is
            // called only when a property is selected.
            if (this.Item is ComponentModel.Document && !Scanning.ScanSettings.Current.SelectDocumentTreeItem)
            {
                if (this.PropertiesControl.SelectedProperty != null)
                    FocusOnSelectedProperty();
            }
            else if(!(this.Item is IRevisionItem) && Scanning.ScanSettings.Current.SelectPropertiesOnSelect)
            {
                // Process lists take focus on the list control itself rather than on a property
                // editor.
                if (this.Item is ComponentModel.ProcessList)
                {
                    this.ProcessList.Focus();
                }
                else if (this.IsPropertySelected)
                {
                    FocusOnSelectedProperty();
                }
            }
        }

        #region Override Methods

        /// <summary>
        /// The whole method runs inside try/catch; any failure while selecting or focusing is shown
        /// through ShowErrorMessage and not rethrown.
        /// </summary>
        protected override void SetItem(object item)
        {
            try
            {
                // Called first so that Item and PropertiesControl reflect the new item before the
                // saved selections are looked up.
                base.SetItem(item);

                if (item is ComponentModel.Document)
                {
                    // All four document categories start hidden; at most the one picked below (and
                    // Volume for index 2) is taken off the list.
                    var noShowCategories = new List<string>();
                    noShowCategories.AddRange(new string[] {"Fields", "Tags", "Volume", "Settings" });

                    // ensure fields first tab
                    string userSelectedCategory = selectedCategories.ContainsKey(Item.ItemType) ? selectedCategories[Item.ItemType] : string.Empty;
                    // The index is taken before ShowFieldsTab may reset the selection to index 0,
                    // so it still reflects the user's last tab for this item type.
                    int userSelectedIndex = this.PropertiesControl.IndexOfCategory(userSelectedCategory);
                    if (Scanning.ScanSettings.Current.ShowFieldsTab)
                    {
                        this.PropertiesControl.SelectedCategory = this.PropertiesControl.CategoryAtIndex(0);
                    }

                    // don't bother showing the document tree item if we're going to focus on 
                    // the name / fields right away.
                    if (!Scanning.ScanSettings.Current.SelectDocumentTreeItem)
                    {
                        string categoryName = string.Empty;
                        // Index 0 maps to Name when SelectDocumentName is set, otherwise Template
                        // or Fields; 1 maps to Tags; 2 to the saved property name or Volume. Any
                        // other index leaves the name empty, so all four stay hidden and nothing
                        // is selected here.
                        if (userSelectedIndex == 0)
                        {
                            if (Scanning.ScanSettings.Current.SelectDocumentName)
                            {
                                categoryName = "Name";
                            }
                            else
                            {
                                var template = (item as ComponentModel.Document).Template;
                                // A template with no fields has nothing to fill in, so focus goes
                                // to the Template property instead; e.g. an empty template gives
                                // "Template", a template with 3 fields gives "Fields".
                                if (template.IsEmptyTemplate || template.Fields.Count == 0)
                                {
                                    categoryName = "Template";
                                }
                                else
                                {
                                    categoryName = "Fields";
                                }
                                
                            }
                        }
                        else if (userSelectedIndex == 1)
                        {
                            categoryName = "Tags";
                        }
                        else if (userSelectedIndex == 2)
                        {
                            // For index 2 the saved property name for this item type is reused as
                            // the category to select, falling back to Volume when none was
                            // recorded.
                            if (selectedProperties.ContainsKey(Item.ItemType))
                                categoryName = selectedProperties[Item.ItemType];
                            else
                                categoryName = "Volume";
                            // Volume is shown for index 2 whichever name was chosen above.
                            noShowCategories.Remove("Volume");
                        }
                        // Names not in the list, such as "Name" or "Template", leave it unchanged;
                        // e.g. index 1 removes Tags and leaves Fields, Volume and Settings hidden.
                        noShowCategories.Remove(categoryName);

                        this.PropertiesControl.NoShowCategories = noShowCategories; // hide the unneeded tabs
                        // The item is set a second time so the panels are rebuilt with the new
                        // NoShowCategories before a property is selected.
                        base.SetItem(item); // update hidden tabs
                        if (!string.IsNullOrEmpty(categoryName))
                            this.SelectProperty(categoryName);

                        if (this.PropertiesControl.SelectedProperty != null)
                        {
                            // focus on selected property
                            FocusOnSelectedProperty();
                        }
                        else // empty tags, volume
                        {
                            // No property was selected, for example with no tags or volume, so the
                            // session tree keeps focus.
                            FocusOnSessionTree();
                        }
                    }
                    else
                    {
                        FocusOnSessionTree();
                    }
                }
                else if (item is IRevisionItem)
                {
                    // Revision items always leave focus on the session tree.
                    FocusOnSessionTree();
                }
                else if(Scanning.ScanSettings.Current.SelectPropertiesOnSelect)
                {
                    if (item is ComponentModel.ProcessList)
                    {
                        this.ProcessList.Focus();
                    }
                    else if (this.PropertiesControl.SettingPanels.Count > 0)
                    {
                        // a practical property category for a file may just be about anything
                        // so let's just allow the Property Categories to select whatever there
                        //  is to select
                        SelectFirstProperty(item);
                        // SelectFirstProperty can end with no selection, so SelectedProperty is
                        // checked before focusing it.
                        if (this.PropertiesControl.SelectedProperty != null)
                            FocusOnSelectedProperty();
                        else
                            FocusOnSessionTree();
                    }
                    else
                    {
                        FocusOnSessionTree();
                    }
                }
                else
                {
                    FocusOnSessionTree();
                }
            }
            catch (System.Exception ex)
            {
                Project.BaseProject.ShowErrorMessage(ex);
            }
        }

        private void FocusOnSessionTree()
        {
            // Viewers implementing ICustomSelectionFocus set their own focus through
            // SetSelectionFocus(false); any other viewer's control gets a plain Focus call.
            if (BPManager.Instance.SessionTreeViewer is Obnevio.ComponentModel.ICustomSelectionFocus)
            {
                ((Obnevio.ComponentModel.ICustomSelectionFocus)BPManager.Instance.SessionTreeViewer).SetSelectionFocus(false);
            }
            else
            {
                BPManager.Instance.SessionTreeViewer.Control.Focus();
            }
        }

        private void FocusOnSelectedProperty()
        {
            // Callers must ensure SelectedProperty is not null, since it is dereferenced here
            // without a check.
            if (this.PropertiesControl.SelectedProperty.EditControl is Obnevio.ComponentModel.ICustomSelectionFocus)
            {
                ((Obnevio.ComponentModel.ICustomSelectionFocus)this.PropertiesControl.SelectedProperty.EditControl).SetSelectionFocus(false);
            }
            else
            {
                this.PropertiesControl.SelectedProperty.EditControl.Focus();
            }
        }

        private void SelectFirstProperty(object Item)
        {
            // DocumentClass and ScanningDocumentProperties always select DocumentName; every other
            // item selects the control's first property.
            if (Item is ComponentModel.DocumentClass || Item is ComponentModel.ScanningDocumentProperties)
            {
                // in the Document Class we only select the name because that's the 
                // most logical thing to do. The name field doesn't appear 
                // to be select-able via people tabbing through fields.
                this.PropertiesControl.SelectProperty("DocumentName");
            }
            else this.PropertiesControl.SelectFirstProperty();
        }
        #endregion
    }
}
