/*
 * Builds an options page for how each scan starts: its default volume, template, document name and
 * signature setting, plus whether the template window opens on load. Saved values are read from
 * ScanSettings.Current, and choices are written to ScanSession.CurrentSettings when OnApplyChanges
 * runs. OnLoad puts one item into each of the volume, template and document-name boxes, standing
 * for the saved setting, so the page opens without reading the repository's volume or template
 * lists. The first DropDown or KeyDown on such a box calls its Populate method, which swaps that
 * item for the full list once and reselects the saved choice. The document-name box keeps its
 * custom entry at CustomDocumentNameIndex, and the text handlers depend on that position.
 */
using System;
using System.Drawing;
using Obnevio.BatchProcessor.Scanning;
using Obnevio.BatchProcessor.Scanning.Settings;
using Obnevio.Collections;
using Obnevio.BatchProcessor.ComponentModel;
using Obnevio.RepositoryAccess;

namespace Obnevio.BatchProcessor.Options
{
    /// <summary>
    /// Provides an interface for setting settings about the behaviors that occur once a 
    /// document has been scanned in.
    /// </summary>
    public partial class ScannedDocumentOptions : Obnevio.UI.OptionsPageBase
    {
        /// <summary>
        /// Constructs a new instance of the ScannedDocumentOptions form.
        /// </summary>
        public ScannedDocumentOptions()
        {
            InitializeComponent();

            // The icon resource is loaded at 16 by 16 and converted, and the using block disposes
            // the icon; ToBitmap returns a new bitmap, so the page image stays valid afterwards.
            using (Icon icon = new Icon(Resources.DocumentOptions, 16, 16))
            {
                base.Image = icon.ToBitmap();
            }
        }

        /// <summary>
        /// Occurs when the form loads to ensure things are enabled or disabled as expected.
        /// </summary>
        /// <param name="e">Arguments passed by this event.</param>
        protected override void OnLoad(EventArgs e)
        {
            // The check keeps OnLoad from registering the page a second time when it is shown
            // again; the help topic key depends on whether the scanning application runs as Basic.
            if (!Obnevio.Project.LfHelpProvider.IsControlRegistered(this))
            {
                if (ScanSettings.Current.CommandLine.ApplicationType == ScanningApplicationType.Basic)
                {
                    Project.LfHelpProvider.RegisterControl(this, "_B_Scanned Document");
                }
                else
                {
                    Project.LfHelpProvider.RegisterControl(this, "_S_Scanned_Document");
                }
            }
            // Each switch below builds the one item that OnLoad puts in a combo box, so the closed
            // box shows the saved choice; the Populate handlers later remove it when the list is
            // filled.
            object selectItem;
            switch (ScanSettings.Current.StartupVolumeSettings.VolumeSetting)
            {
                case StartingVolumeSetting.DefaultFolder:
                    selectItem = new Display<StartingVolumeSetting>(StartingVolumeSetting.DefaultFolder, Resources.VolumeOption_DefaultFolder);
                    break;
                case StartingVolumeSetting.LastScanVolume:
                    selectItem = new Display<StartingVolumeSetting>(StartingVolumeSetting.LastScanVolume, Resources.VolumeOption_RememberLast);
                    break;
                // A fixed volume is shown by its own name, cast to ObnevioItemProperties, and the
                // item holds the VolumeProperties so OnApplyChanges can store it back as Fixed.
                case StartingVolumeSetting.Fixed:
                    selectItem = new Display<VolumeProperties>(ScanSession.CurrentSettings.StartupVolumeSettings.Volume, ((ObnevioItemProperties)ScanSession.CurrentSettings.StartupVolumeSettings.Volume).Name);
                    break;
                case StartingVolumeSetting.ClientImport:
                // ClientImport shares this branch with any value not listed, so the volume box
                // always gets an item.
                default:
                    selectItem = new Display<StartingVolumeSetting>(StartingVolumeSetting.ClientImport, Resources.VolumeOption_ClientImport);
                    break;
            }
            uxDefaultVolume.Items.Add(selectItem);
            uxDefaultVolume.SelectedItem = selectItem;
            switch (ScanSettings.Current.StartupDocumentNameSettings.StartingDocumentNameSetting)
            {
                case StartingDocumentNameSetting.AutonameSetting:
                    selectItem = new Display<StartingDocumentNameSetting>(StartingDocumentNameSetting.AutonameSetting, Resources.DocumentNameOption_ClientAutoname);
                    uxDocumentName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                    break;
                case StartingDocumentNameSetting.LastScanValue:
                    selectItem = new Display<StartingDocumentNameSetting>(StartingDocumentNameSetting.LastScanValue, Resources.DocumentNameOption_RememberLast);
                    uxDocumentName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                    break;
                case StartingDocumentNameSetting.Blank:
                    selectItem = new Display<StartingDocumentNameSetting>(StartingDocumentNameSetting.Blank, Resources.DocumentNameOption_Blank);
                    uxDocumentName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                    break;
                // Only the custom setting makes the box editable, showing the saved name as its
                // text; the other three keep the box a pick-only list.
                case StartingDocumentNameSetting.Custom:
                    selectItem = new Display<StartingDocumentNameSetting>(StartingDocumentNameSetting.Custom, ScanSettings.Current.StartupDocumentNameSettings.DocumentName);
                    uxDocumentName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
                    break;
            }
            uxDocumentName.Items.Add(selectItem);
            uxDocumentName.SelectedItem = selectItem;
            StartingTemplateSetting templateSetting = ScanSettings.Current.StartupTemplateSettings.StartingTemplateSetting;
            switch (templateSetting)
            {
                case StartingTemplateSetting.ClientImport:
                    selectItem = new Display<StartingTemplateSetting>(StartingTemplateSetting.ClientImport, Resources.TemplateOption_ClientImport);
                    break;
                case StartingTemplateSetting.LastScanValue:
                    selectItem = new Display<StartingTemplateSetting>(StartingTemplateSetting.LastScanValue, Resources.TemplateOption_RememberLast);
                    break;
                case StartingTemplateSetting.ScanFolder:
                    selectItem = new Display<StartingTemplateSetting>(StartingTemplateSetting.ScanFolder, Resources.TemplateOption_ScanFolder);
                    break;
                // A missing template is replaced by an empty TemplateProperties only to supply a
                // display name; the item's value is read from the session settings again.
                case StartingTemplateSetting.Fixed:
                    TemplateProperties template = ScanSession.CurrentSettings.StartupTemplateSettings.Template;
                    if (template == null)
                    {
                        template = new TemplateProperties();
                    }
                    selectItem = new Display<TemplateProperties>(ScanSession.CurrentSettings.StartupTemplateSettings.Template, template.Name);
                    break;
            }
            uxDefaultTemplate.Items.Add(selectItem);
            uxDefaultTemplate.SelectedItem = selectItem;
            // The three signature items go in this order, and the switch below maps each setting
            // to its index, so Blank is 0, ImportSetting is 1 and LastScanValue is 2.
            uxAutoSignOptions.Items.Add(new Display<StartingDocumentSignatureSetting>(StartingDocumentSignatureSetting.Blank, Resources.SignatureOption_None));
            uxAutoSignOptions.Items.Add(new Display<StartingDocumentSignatureSetting>(StartingDocumentSignatureSetting.ImportSetting, Resources.SignatureOption_UseClientImport));
            uxAutoSignOptions.Items.Add(new Display<StartingDocumentSignatureSetting>(StartingDocumentSignatureSetting.LastScanValue, Resources.SignatureOption_RemberLast));
            // uxAutoSignOptions is wired to SelectedIndexChanged, so setting SelectedIndex here
            // also runs HandleChangeCommitted and SetDirty.
            switch (ScanSettings.Current.AutoSignSetting.SignatureSetting)
            {
                case StartingDocumentSignatureSetting.Blank:
                    uxAutoSignOptions.SelectedIndex = 0;
                    break;
                case StartingDocumentSignatureSetting.ImportSetting:
                    uxAutoSignOptions.SelectedIndex = 1;
                    break;
                case StartingDocumentSignatureSetting.LastScanValue:
                    uxAutoSignOptions.SelectedIndex = 2;
                    break;
            }

            // Each box is disabled when its value comes from the initialization values or when
            // scanning into a document; cloned entries also lock the name, template and signature,
            // but not the volume.
            uxDocumentName.Enabled = ((!ScanSettings.Current.InitializationValues.HasDocumentName && !ScanSettings.Current.UseClonedEntry) && !(ScanSettings.Current.ScanningIntoDocument));
            uxDefaultVolume.Enabled = (!ScanSettings.Current.InitializationValues.HasVolume && !(ScanSettings.Current.ScanningIntoDocument));
            uxDefaultTemplate.Enabled = (!ScanSettings.Current.InitializationValues.HasTemplate && !ScanSettings.Current.UseClonedEntry && !ScanSettings.Current.ScanningIntoDocument);
            uxAutoSignOptions.Enabled = (!ScanSettings.Current.UseClonedEntry && !ScanSettings.Current.ScanningIntoDocument);
            // The box is checked when AutoShowTemplateOnLoad is false; OnApplyChanges writes the
            // inverse back, so the two stay in step.
            uxScanWindowLoad.Checked = !ScanSettings.Current.GetUISetting(ScanningUISettings.AutoShowTemplateOnLoad);

            base.OnLoad(e);
        }


        /// <summary>
        /// Occurs the the OK button is clicked on.
        /// </summary>
        protected override void OnApplyChanges()
        {

            // A setting item stores only the setting and leaves the saved volume as it was; a
            // volume item means Fixed and stores that volume too.
            object selectedItem = uxDefaultVolume.SelectedItem;
            Display<StartingVolumeSetting> display = selectedItem as Display<StartingVolumeSetting>;
            if (display != null)
            {
                ScanSession.CurrentSettings.StartupVolumeSettings.VolumeSetting = display.Value;
            }
            else
            {
                Display<VolumeProperties> displayProp = selectedItem as Display<VolumeProperties>;
                if (displayProp != null)
                {
                    ScanSession.CurrentSettings.StartupVolumeSettings.VolumeSetting = StartingVolumeSetting.Fixed;
                    ScanSession.CurrentSettings.StartupVolumeSettings.Volume = displayProp.Value;
                }
            }

            // Templates follow the same rule as volumes: a setting item stores just the setting,
            // while a template item stores Fixed plus the template, including the empty one listed
            // as no template.
            selectedItem = uxDefaultTemplate.SelectedItem;
            Display<StartingTemplateSetting> displaySetting = selectedItem as Display<StartingTemplateSetting>;
            if (displaySetting != null)
            {
                ScanSession.CurrentSettings.StartupTemplateSettings.StartingTemplateSetting = displaySetting.Value;
            }
            else
            {
                Display<TemplateProperties> displayProp = selectedItem as Display<TemplateProperties>;
                if (displayProp != null)
                {
                    ScanSession.CurrentSettings.StartupTemplateSettings.StartingTemplateSetting = StartingTemplateSetting.Fixed;
                    ScanSession.CurrentSettings.StartupTemplateSettings.Template = displayProp.Value;
                }
            }

            // For the custom entry the name is taken from the item's DisplayValue, which
            // TextUpdated keeps equal to the typed text.
            selectedItem = uxDocumentName.SelectedItem;
            Display<StartingDocumentNameSetting> displayDoc = selectedItem as Display<StartingDocumentNameSetting>;
            if (displayDoc != null)
            {
                ScanSession.CurrentSettings.StartupDocumentNameSettings.StartingDocumentNameSetting = displayDoc.Value;
                if (displayDoc.Value == StartingDocumentNameSetting.Custom)
                {
                    ScanSession.CurrentSettings.DocumentName = displayDoc.DisplayValue;
                }
            }
            else
            {
                ScanSession.CurrentSettings.StartupDocumentNameSettings.StartingDocumentNameSetting = StartingDocumentNameSetting.Custom;
                ScanSession.CurrentSettings.StartupDocumentNameSettings.DocumentName = uxDocumentName.Text;
            }

            Display<StartingDocumentSignatureSetting> displaySign = uxAutoSignOptions.SelectedItem as Display<StartingDocumentSignatureSetting>;
            ScanSession.CurrentSettings.AutoSignSetting.SignatureSetting = displaySign.Value;

            ScanSettings.Current.SetUISetting(ScanningUISettings.AutoShowTemplateOnLoad, !uxScanWindowLoad.Checked);

            base.OnApplyChanges();
        }

        /// <summary>
        /// These flags make each Populate method build its list only once per page instance.
        /// </summary>
        private bool volumesLoaded;
        private bool templatesLoaded;
        private bool documentNameLoaded;
        private bool autoSignLoaded;
        /// <summary>
        /// Index of the custom entry once PopulateDocumentName has added its four items in the
        /// order autoname, remember last, blank, custom.
        /// </summary>
        private const int CustomDocumentNameIndex = 3;

        /// <summary>
        /// Runs on the template box's first DropDown or KeyDown and replaces OnLoad's single item
        /// with the full list: three setting entries, an empty no-template entry, then each
        /// repository template.
        /// </summary>
        private void PopulateTemplates(object sender, EventArgs e)
        {
            if (!templatesLoaded)
            {
                // A count of one means only the item added by OnLoad is present, so it is removed
                // before the full list is added.
                if (uxDefaultTemplate.Items.Count == 1)
                {
                    uxDefaultTemplate.Items.RemoveAt(0);
                }

                object selectedValue = null;

                Display<StartingTemplateSetting> clientImport = new Display<StartingTemplateSetting>(StartingTemplateSetting.ClientImport, Resources.TemplateOption_ClientImport);
                Display<StartingTemplateSetting> scanFolder = new Display<StartingTemplateSetting>(StartingTemplateSetting.ScanFolder, Resources.TemplateOption_ScanFolder);
                Display<StartingTemplateSetting> rememberLast = new Display<StartingTemplateSetting>(StartingTemplateSetting.LastScanValue, Resources.TemplateOption_RememberLast);
                uxDefaultTemplate.Items.Add(clientImport);
                uxDefaultTemplate.Items.Add(scanFolder);
                uxDefaultTemplate.Items.Add(rememberLast);

                StartingTemplateSetting templateSetting = ScanSettings.Current.StartupTemplateSettings.StartingTemplateSetting;
                switch(templateSetting)
                {
                    case StartingTemplateSetting.ClientImport:
                        selectedValue = clientImport;
                        break;
                    case StartingTemplateSetting.ScanFolder:
                        selectedValue = scanFolder;
                        break;
                    case StartingTemplateSetting.LastScanValue:
                        selectedValue = rememberLast;
                        break;
                }

                TemplateProperties noTemplate = new TemplateProperties();
                Display<TemplateProperties> display = new Display<TemplateProperties>(noTemplate, noTemplate.Name);
                uxDefaultTemplate.Items.Add(display);
                // Since && binds tighter than ||, the empty entry is selected whenever the current
                // template is null, even when a setting entry was matched above; otherwise it is
                // selected only when no setting entry matched and its Id equals the current
                // template's Id.
                if (ScanSettings.Current.Template == null || selectedValue == null && noTemplate.Id == ScanSettings.Current.Template.Id)
                {
                    selectedValue = display;
                }

                // When no entry has been selected yet, the first template whose Id equals the
                // current template's Id is chosen; if none matches, SelectedItem is set to null.
                foreach (var template in LfApiProvider.InfoProvider.Templates)
                {
                    Display<TemplateProperties> templateDisplay = new Display<TemplateProperties>(template, template.Name);
                    if (selectedValue == null)
                    {
                        if (ScanSettings.Current.Template == null || template.Id == ScanSettings.Current.Template.Id)
                        {
                            selectedValue = templateDisplay;
                        }
                    }
                    uxDefaultTemplate.Items.Add(templateDisplay);
                }

                uxDefaultTemplate.SelectedItem = selectedValue;
                this.templatesLoaded = true;
            }
        }

        /// <summary>
        /// Keystrokes fill the list too, so choosing by keyboard works even if the drop-down was
        /// never opened.
        /// </summary>
        private void HandleTemplateKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            PopulateTemplates(sender, e);
        }

        /// <summary>
        /// Builds the volume list in the same way as the template list, but without an empty entry:
        /// three setting entries, then each repository volume.
        /// </summary>
        private void PopulateVolumeList(object sender, System.EventArgs e)
        {
            if (!volumesLoaded)
            {
                if (uxDefaultVolume.Items.Count == 1)
                {
                    uxDefaultVolume.Items.RemoveAt(0);
                }

                object selectItem = null;

                Display<StartingVolumeSetting> importVolume = new Display<StartingVolumeSetting>(StartingVolumeSetting.ClientImport, Resources.VolumeOption_ClientImport);
                Display<StartingVolumeSetting> defaultFolder = new Display<StartingVolumeSetting>(StartingVolumeSetting.DefaultFolder, Resources.VolumeOption_DefaultFolder);
                Display<StartingVolumeSetting> rememberLast = new Display<StartingVolumeSetting>(StartingVolumeSetting.LastScanVolume, Resources.VolumeOption_RememberLast);
                uxDefaultVolume.Items.Add(importVolume);
                uxDefaultVolume.Items.Add(defaultFolder);
                uxDefaultVolume.Items.Add(rememberLast);

                StartingVolumeSetting volumeSetting = ScanSettings.Current.StartupVolumeSettings.VolumeSetting;
                switch (volumeSetting)
                {
                    case StartingVolumeSetting.ClientImport:
                        selectItem = importVolume;
                        break;
                    case StartingVolumeSetting.DefaultFolder:
                        selectItem = defaultFolder;
                        break;
                    case StartingVolumeSetting.LastScanVolume:
                        selectItem = rememberLast;
                        break;
                }

                // Only when the saved setting matched none of the three entries is a volume
                // chosen, the first whose Id equals the current volume's Id; with no match,
                // nothing is selected.
                foreach (VolumeProperties vol in LfApiProvider.InfoProvider.Volumes)
                {
                    Display<VolumeProperties> volDisplay = new Display<VolumeProperties>(vol, vol.Name);
                    if (selectItem == null && vol.Id == ScanSettings.Current.Volume.Id)
                    {
                        selectItem = volDisplay;
                    }
                    uxDefaultVolume.Items.Add(volDisplay);
                }

                uxDefaultVolume.SelectedItem = selectItem;
                this.volumesLoaded = true;
            }
        }


        private void HandleVolumeKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            PopulateVolumeList(sender, e);
        }

        /// <summary>
        /// Builds the four-item name list on the first call; each later DropDown or KeyDown takes
        /// the custom item out and adds it again at the end, keeping the selection if it was
        /// selected.
        /// </summary>
        private void PopulateDocumentName(object sender, System.EventArgs e)
        {
            if (!documentNameLoaded)
            {
                if (uxDocumentName.Items.Count == 1)
                {
                    uxDocumentName.Items.RemoveAt(0);
                }

                object selectedValue = null;

                Display<StartingDocumentNameSetting> autoName = new Display<StartingDocumentNameSetting>(StartingDocumentNameSetting.AutonameSetting, Resources.DocumentNameOption_ClientAutoname);
                Display<StartingDocumentNameSetting> custom = new Display<StartingDocumentNameSetting>(StartingDocumentNameSetting.Custom, Resources.DocumentNameOption_Custom);
                Display<StartingDocumentNameSetting> blank = new Display<StartingDocumentNameSetting>(StartingDocumentNameSetting.Blank, Resources.DocumentNameOption_Blank);
                Display<StartingDocumentNameSetting> rememberLast = new Display<StartingDocumentNameSetting>(StartingDocumentNameSetting.LastScanValue, Resources.DocumentNameOption_RememberLast);

                switch (ScanSettings.Current.StartupDocumentNameSettings.StartingDocumentNameSetting)
                {
                    case StartingDocumentNameSetting.AutonameSetting:
                        selectedValue = autoName;
                        break;
                    case StartingDocumentNameSetting.LastScanValue:
                        selectedValue = rememberLast;
                        break;
                    case StartingDocumentNameSetting.Blank:
                        selectedValue = blank;
                        break;
                    // Only the custom entry shows the saved document name in place of its label,
                    // so the box shows that name when it is selected.
                    case StartingDocumentNameSetting.Custom:
                        selectedValue = custom;
                        custom.DisplayValue = ScanSettings.Current.DocumentName;
                        break;
                }

                uxDocumentName.Items.Add(autoName);
                uxDocumentName.Items.Add(rememberLast);
                uxDocumentName.Items.Add(blank);
                uxDocumentName.Items.Add(custom);
                uxDocumentName.SelectedItem = selectedValue;
                this.documentNameLoaded = true;
            }
            else
            {
                // Move the custom name to the back of the list
                bool customItemSelected = (uxDocumentName.SelectedIndex == CustomDocumentNameIndex);
                // With four items, index 3 is already the last slot, so removing and adding the
                // same object leaves it at CustomDocumentNameIndex, where the other handlers look
                // for it.
                object customItem = uxDocumentName.Items[CustomDocumentNameIndex];
                uxDocumentName.Items.RemoveAt(CustomDocumentNameIndex);
                uxDocumentName.Items.Add(customItem);
                if (customItemSelected)
                {
                    uxDocumentName.SelectedItem = customItem;
                }
            }
        }

        private void HandleDocumentHandleKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            PopulateDocumentName(sender, e);
        }

        /// <summary>
        /// Runs on SelectionChangeCommitted; choosing the custom entry makes the box editable and
        /// resets its text to the default document name, while any other entry makes it a pick-only
        /// list again.
        /// </summary>
        private void HandleSelectedIndexChanged(object sender, EventArgs e)
        {
            uxDocumentName.DropDownStyle = (uxDocumentName.SelectedIndex == CustomDocumentNameIndex) ? System.Windows.Forms.ComboBoxStyle.DropDown : System.Windows.Forms.ComboBoxStyle.DropDownList;
            if (uxDocumentName.SelectedIndex == CustomDocumentNameIndex)
            {
                Display<StartingDocumentNameSetting> custom = ((Display<StartingDocumentNameSetting>)uxDocumentName.Items[CustomDocumentNameIndex]);
                custom.DisplayValue = Resources.DefaultDocumentName;

                // Move the custom name to the back of the list
                object customItem = uxDocumentName.Items[CustomDocumentNameIndex];
                uxDocumentName.Items.RemoveAt(CustomDocumentNameIndex);
                uxDocumentName.Items.Add(customItem);
                uxDocumentName.SelectedItem = customItem;
            }
            SetDirty();
        }

        /// <summary>
        /// Keeps the custom item's DisplayValue equal to what the user types, so OnApplyChanges can
        /// read it as the custom name.
        /// </summary>
        private void TextUpdated(object sender, EventArgs e)
        {
            // A cleared box first makes sure the full list exists, since index 3 is missing while
            // only OnLoad's item is present, then restores the custom label and selects that
            // entry.
            if (String.IsNullOrEmpty(this.uxDocumentName.Text))
            {
                if (!documentNameLoaded)
                {
                    PopulateDocumentName(sender, e);
                }
                ((Display<StartingDocumentNameSetting>)uxDocumentName.Items[CustomDocumentNameIndex]).DisplayValue = Resources.DocumentNameOption_Custom;
                uxDocumentName.SelectedItem = uxDocumentName.Items[CustomDocumentNameIndex];
            }
            else if (uxDocumentName.Items.Count > 1)
            {
                ((Display<StartingDocumentNameSetting>)uxDocumentName.Items[CustomDocumentNameIndex]).DisplayValue = uxDocumentName.Text;
            }
            else
            {
                ((Display<StartingDocumentNameSetting>)uxDocumentName.Items[0]).DisplayValue = uxDocumentName.Text;
            }
            SetDirty();
        }

        /// <summary>
        /// Shared by the volume and template boxes on SelectionChangeCommitted and by the signature
        /// box on SelectedIndexChanged.
        /// </summary>
        private void HandleChangeCommitted(object sender, EventArgs e)
        {
            SetDirty();
        }

        protected override void OnHelpRequested(System.Windows.Forms.HelpEventArgs hevent)
        {
            Project.LfHelpProvider.ShowHelp(Project.ScanningUserGuide.ScannedDocumentSettings);
            // Marking the event handled keeps it from being passed on after this page has shown
            // its own help topic.
            hevent.Handled = true;
        }

        private void uxScanWindowLoad_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
    }
}
