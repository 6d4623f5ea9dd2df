/*
 * Keeps the starting template both as a TemplateProperties object and as its name in the saved
 * value. On load, the mode picks a source, and each source passes a name through OnReadValue,
 * which accepts it only if the repository finds that template and then loads it in full. Saving is
 * skipped when the initialization values already carry a template, and in the last-scan mode the
 * current document's template is taken first.
 */
namespace Obnevio.BatchProcessor.Scanning.Settings
{
    using System.Collections.Generic;
    using ComponentModel;

    /// <summary>
    /// The template new documents start with: the client's import template, the last one
    /// scanned with, the scan folder's, or a fixed one. The template's name is saved.
    /// </summary>
    internal class TemplateSetting : StartupBaseSetting<StartingTemplateSetting, string>
    {
        private TemplateProperties template;

        public TemplateSetting()
            : base("TemplateSetting", "ScanTemplate", StartingTemplateSetting.ClientImport, string.Empty)
        {
        }

        public TemplateProperties Template
        {
            get { return this.template; }
            set
            {
                this.template = value;
                // Setting the template also sets the saved value to its name, or to an empty
                // string for null, so the two never differ.
                this.Setting.State = value == null ? string.Empty : value.Name;
            }
        }

        public StartingTemplateSetting StartingTemplateSetting
        {
            get { return this.EnumSetting.State; }
            set { this.EnumSetting.State = value; }
        }

        protected override bool OnUpdateSettingBeforeSave()
        {
            // Returning false skips saving both the mode and the name.
            if (ScanSettings.Current.InitializationValues.HasTemplate)
            {
                return false;
            }
            // When scanning into an existing document, that document's template is not taken as
            // the last-scan value.
            if (this.StartingTemplateSetting == StartingTemplateSetting.LastScanValue && !ScanSettings.Current.ScanningIntoDocument)
            {
                this.Template = ScanSession.CurrentSession.DocumentProperties.Template;
            }
            return true;
        }

        protected override void OnLoadValues(StartingTemplateSetting state, IDictionary<string, string> trusteeAttributes, ITrusteeInfoProvider trusteeProvider)
        {
            switch (state)
            {
                case StartingTemplateSetting.ClientImport:
                    this.ReadClientAttr(trusteeProvider, "ImportTemplate");
                    break;
                case StartingTemplateSetting.ScanFolder:
                    this.ReadFolderTemplate();
                    break;
                default:
                    // The last-scan and fixed modes read the scanning program's own attribute
                    // under the setting's key, ScanTemplate, and fall back to the client's
                    // ImportTemplate attribute.
                    this.ReadScanningAttr(trusteeAttributes, string.Empty, "ImportTemplate");
                    break;
            }
        }

        /// <summary>
        /// Reads the template of the folder scanned into.
        /// </summary>
        private void ReadFolderTemplate()
        {
            var entry = new EntryProperties();
            entry.Id = ScanSettings.Current.CommandLine.EntryId;
            // The entry is looked up by the command line's entry id, and only its template is
            // filled in; a failed lookup or an empty template gives the default.
            var result = LfApiProvider.InfoProvider.UpdateEntry(entry, UpdateEntryFlags.Template);
            if (result.Success && !result.Item.Template.IsEmptyTemplate)
                this.OnReadValue(result.Item.Template.Name, SettingLocations.None);
            else
                this.OnSetDefaultValue();
        }

        protected override bool OnReadValue(object value, SettingLocations location)
        {
            var name = value as string;
            if (string.IsNullOrEmpty(name))
                return false;
            var template = new TemplateProperties { Name = name };
            // An empty name, or one the repository does not find, returns false, so ReadClientAttr
            // or ReadScanningAttr moves on to the next source or to the default.
            if (!LfApiProvider.InfoProvider.UpdateTemplate(template).Success)
                return false;
            this.Template = LfApiProvider.InfoProvider.RetrieveFullTemplate(template, true, true, null);
            return true;
        }

        protected override void OnSetDefaultValue()
        {
            this.Template = new TemplateProperties();
        }
    }
}
