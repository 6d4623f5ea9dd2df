/*
 * Holds whether scanned documents are signed automatically, paired with a starting mode that
 * decides where the flag comes from on load. The constructor gives the generic base the names,
 * ImportSetting as the default mode and false as the default flag. OnLoadValues picks the source
 * by mode, and OnReadValue turns the raw stored value into the flag. When the mode is
 * LastScanValue, OnUpdateSettingBeforeSave copies the current session's signing choice in before a
 * save.
 */
namespace Obnevio.BatchProcessor.Scanning.Settings
{
    using System.Collections.Generic;
    using ComponentModel;

    internal class AutoSignatureSetting : StartupBaseSetting<StartingDocumentSignatureSetting, bool>
    {
        public AutoSignatureSetting()
            : base("AutoSignSetting", "AutoSign", StartingDocumentSignatureSetting.ImportSetting, false)
        {
        }

        public bool AutoSign
        {
            get { return this.Setting.State; }
            set { this.Setting.State = value; }
        }

        public StartingDocumentSignatureSetting SignatureSetting
        {
            get { return this.EnumSetting.State; }
            set { this.EnumSetting.State = value; }
        }

        protected override void OnLoadValues( StartingDocumentSignatureSetting state, IDictionary<string, string> trusteeAttributes, ITrusteeInfoProvider trusteeProvider )
        {
            switch (state)
            {
                case StartingDocumentSignatureSetting.ImportSetting:
                    this.ReadClientAttr( trusteeProvider, "SignOnImport" ); // read the client default
                    break;
                
                // Blank ignores any stored value and always starts with signing off.
                case StartingDocumentSignatureSetting.Blank:
                    this.AutoSign = false;
                    break;

                case StartingDocumentSignatureSetting.LastScanValue:
                // Unknown modes get the same handling as LastScanValue.
                default:
                    this.ReadScanningAttr( trusteeAttributes , string.Empty);
                    break;
            }
        }

        protected override bool OnReadValue( object value, SettingLocations locations)
        {
            // Only the strings Yes or True, in any case, turn signing on. For example "TRUE" gives
            // true, while "1", an empty string or a non-string value gives false; the result
            // mirrors the flag just set.
            var s = value as string;
            if (!string.IsNullOrEmpty( s ))
            {
                if (string.Equals( s, "Yes", System.StringComparison.InvariantCultureIgnoreCase )
                    || string.Equals( s, "True", System.StringComparison.InvariantCultureIgnoreCase ))
                {
                    this.AutoSign = true;
                    return true;
                }
            }
            this.AutoSign = false;
            return false;
        }

        protected override bool OnUpdateSettingBeforeSave()
        {
            //check for command line names
            if (ScanSettings.Current.InitializationValues.HasDocumentName)
            {
                return false;
            }
            else if (this.SignatureSetting == StartingDocumentSignatureSetting.LastScanValue)
            {
                this.AutoSign = ScanSession.CurrentSession.DocumentProperties.Signature.SignDocument;
            }
            return true;
        }
    }
}
