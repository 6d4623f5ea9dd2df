/*
 * Builds the attribute names under which scanning settings are stored, and packs lists of UI
 * settings into one key:value string and back. FormatScanSettingAttr prefixes a name with a
 * section tag built from the application type and the upper-cased user name. It then optionally
 * adds the machine name and UI culture. CombineSettings and ReadSettings use the same format in
 * opposite directions, and settings classes pair them for save and load.
 */
namespace Obnevio.BatchProcessor.Scanning.Settings
{
    using System;
    using System.Collections.Generic;
    using ComponentModel;
    using ComponentModel.Design;
    using Runtime;

    internal static class SettingsHelper
    {
        public delegate void SettingCallback( IUISetting setting, string value );
        
        public static string FromSettingAttr( string group, string setting )
        {
            // For example, group "A" and setting "B" give "[A]B".
            return string.Format( "[{0}]{1}", group, setting );
        }

        public static string FormatClientSettingAttr( string setting )
        {
            return string.Format( "[SETTINGS]{0}", setting );
        }

        public static string FormatScanSettingAttr( string setting )
        {
            return FormatScanSettingAttr( setting, false );
        }

        public static string FormatScanSettingAttr( string setting, bool appendCulture )
        {
            return FormatScanSettingAttr( setting, appendCulture, false );
        }

        public static string FormatScanSettingAttr( string setting, bool appendCulture, bool appendMachineName )
        {
            // Standard uses the Scanning section, while Basic and Intuition share the
            // BasicScanning section. Any other type leaves the name without a prefix.
            switch (ScanSettings.Current.CommandLine.ApplicationType)
            {
                case ScanningApplicationType.Standard:
                    setting = string.Format( "[Scanning-{0}]", Environment.UserName.ToUpper() ) + setting;
                    break;

                case ScanningApplicationType.Basic:
                    setting = string.Format( "[BasicScanning-{0}]", Environment.UserName.ToUpper() ) + setting;
                    break;

                case ScanningApplicationType.Intuition:
                    setting = string.Format( "[BasicScanning-{0}]", Environment.UserName.ToUpper() ) + setting;
                    break;
            }

            // The machine name goes on before the culture. With both flags, "[Scanning-ABC]X" on
            // machine PC1 in en-US becomes "[Scanning-ABC]X-PC1.en-US".
            if (appendMachineName)
            {
                var machine = Environment.MachineName;
                setting = string.Format( "{0}-{1}", setting, machine );
            }

            if (appendCulture)
            {
                var culture = System.Globalization.CultureInfo.CurrentUICulture.IetfLanguageTag;
                setting = string.Format( "{0}.{1}", setting, culture );
            }

            return setting;
        }

        public static string CombineSettings( IEnumerable<IUISetting> settings )
        {
            return CombineSettings( settings, ';' );
        }

        public static string CombineSettings( IEnumerable<IUISetting> settings, char separatorChar )
        {
            var settingList = new List<string>();
            foreach (var setting in settings)
            {
                // Each entry is the key, a colon and the setting object's own string form.
                var item = string.Format( "{0}:{1}", setting.Key, setting );
                settingList.Add( item );
            }

            return string.Join( separatorChar.ToString(), settingList.ToArray() );
        }

        public static void ReadSettings( IEnumerable<IUISetting> settings, SettingCallback callback, string settingString, char separatorChar )
        {
            // Empty segments are skipped, and only segments that split into exactly two parts on
            // ':' are used, so a value containing a colon is dropped; the key is trimmed but the
            // value is not. For example "STB:True;;TBNS:8" calls back for STB with "True" and for
            // TBNS with "8".
            var pairs = settingString.Split( new[] { separatorChar } );
            foreach (var item in pairs)
            {
                if (!string.IsNullOrEmpty( item ))
                {
                    var keyValue = item.Split( new[] { ':' } );
                    if (keyValue.Length == 2)
                    {
                        string key = keyValue[0].Trim(), value = keyValue[1];
                        // Only the first setting with a matching key receives the value, and keys
                        // with no match are ignored.
                        foreach (var setting in settings)
                        {
                            if (setting.Key == key)
                            {
                                if (callback != null)
                                {
                                    callback( setting, value );
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
