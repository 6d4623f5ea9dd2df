/*
 * Holds the name given to new scanned documents, paired with a starting mode that decides where
 * the name comes from. On load, a name passed on the command line wins unless scanning into an
 * existing document. Otherwise the mode selects the client default, an empty name or the stored
 * scanning value. Before a save, a command line name blocks the update, and in LastScanValue mode
 * the current session's document name is copied in.
 */
namespace Obnevio.BatchProcessor.Scanning.Settings
{
    using System.Collections.Generic;
    using ComponentModel;
    using Obnevio.BatchProcessor.Scanning.StandardMode;

    internal class DocumentNameSetting : StartupBaseSetting<StartingDocumentNameSetting, string>
    {
        public DocumentNameSetting()
            : base( "DocumentNameSetting", "DocumentName", StartingDocumentNameSetting.AutonameSetting, Resources.DefaultDocumentName )
        {
        }

        public string DocumentName
        {
            get { return this.Setting.State; }
            set
            {
                // An empty or null name is replaced by the resource default unless the stored
                // starting mode is Blank. For example, in Custom mode assigning "" stores the
                // default name, while in Blank mode it stays empty.
                if(string.IsNullOrEmpty(value) && this.StartingDocumentNameSetting != StartingDocumentNameSetting.Blank)
                {
                    this.Setting.State = Resources.DefaultDocumentName;
                    return;
                }
                this.Setting.State = value;
            }
        }

        public StartingDocumentNameSetting StartingDocumentNameSetting
        {
            get { return this.EnumSetting.State; }
            set { this.EnumSetting.State = value; }
        }

        protected override bool OnUpdateSettingBeforeSave()
        {
            //check for command line names
            if (ScanSettings.Current.InitializationValues.HasDocumentName)
            {
                return false;
            }
            if (this.StartingDocumentNameSetting == StartingDocumentNameSetting.LastScanValue
                && !ScanSettings.Current.ScanningIntoDocument)
            {
                this.DocumentName = ScanSession.CurrentSession.DocumentProperties.DocumentName;
            }

            return true;
        }

        protected override void OnLoadValues( StartingDocumentNameSetting state, IDictionary<string, string> trusteeAttributes, ITrusteeInfoProvider trusteeProvider )
        {
            //check for command line names
            if (!ScanSettings.Current.ScanningIntoDocument && ScanSettings.Current.InitializationValues.HasDocumentName)
            {
                this.DocumentName = ScanSettings.Current.InitializationValues.DocumentName;
                return;
            }

            switch (state)
            {
                case StartingDocumentNameSetting.AutonameSetting:
                    this.ReadClientAttr( trusteeProvider, "AutonameDefDocName", "AutonameDefDocName" );
                    break;
                case StartingDocumentNameSetting.Blank:
                    this.DocumentName = string.Empty;
                    break;

                case StartingDocumentNameSetting.Custom:
                default:
                    this.ReadScanningAttr( trusteeAttributes, string.Empty, "AutonameDefDocName" );
                    break;
            }
        }

        protected override bool OnReadValue( object value, SettingLocations location )
        {
            var doc = value as string;
            if (!string.IsNullOrEmpty( doc ))
            {
                // The location is a flag set, so FromClient is tested with a mask. Only
                // client-sourced text goes through TokenMigrator before use.
                if ((location & SettingLocations.FromClient) == SettingLocations.FromClient)
                {
                    this.DocumentName = ComponentModel.Design.TokenMigrator.MigrateString(doc);
                }
                else
                {
                    this.DocumentName = doc;
                }
                return true;
            }
            // Empty or non-string values leave the name unchanged and report false.
            return false;
        }
    }
}
