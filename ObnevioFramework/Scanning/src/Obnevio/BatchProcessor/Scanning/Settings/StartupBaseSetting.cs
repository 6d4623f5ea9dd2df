namespace Obnevio.BatchProcessor.Scanning.Settings
{
    using System;
    using System.Collections.Generic;
    using ComponentModel;
    using Runtime;

    /// <summary>
    /// A setting the scanning run starts with, chosen by a mode (EnumSetting) and holding a
    /// value (Setting). Both are saved as trustee attributes of the scanning settings; the mode
    /// decides where LoadValues reads the value from (the client's settings, the last scan, a
    /// fixed value), through OnLoadValues.
    /// </summary>
    internal abstract class StartupBaseSetting<TEnum, TValue> : IScanSettingProvider where TEnum : struct
    {
        private readonly UISetting<TEnum> enumSetting;
        private readonly UISetting<TValue> setting;

        protected StartupBaseSetting(string enumSettingName, string settingName, TEnum defaultState, TValue defaultValue)
        {
            this.enumSetting = new UISetting<TEnum>(enumSettingName, defaultState);
            this.setting = new UISetting<TValue>(settingName, defaultValue);
        }

        protected UISetting<TEnum> EnumSetting
        {
            get { return this.enumSetting; }
        }

        protected UISetting<TValue> Setting
        {
            get { return this.setting; }
        }

        public IEnumerable<IUISetting> Settings
        {
            get { return new IUISetting[] { this.enumSetting, this.setting }; }
        }

        /// <summary>
        /// Saves the mode and the value, unless OnUpdateSettingBeforeSave says not to.
        /// </summary>
        public void SaveValues(ITrusteeInfoProvider trusteeProvider)
        {
            if (!OnUpdateSettingBeforeSave())
                return;
            trusteeProvider.SetAttribute(SettingsHelper.FormatScanSettingAttr(this.enumSetting.Key), this.enumSetting.ToString());
            trusteeProvider.SetAttribute(SettingsHelper.FormatScanSettingAttr(this.setting.Key), this.setting.ToString());
        }

        /// <summary>
        /// Reads the saved mode, then the value as the mode says.
        /// </summary>
        public void LoadValues(IDictionary<string, string> trusteeAttributes, ITrusteeInfoProvider trusteeProvider)
        {
            string saved;
            TEnum state;
            if (trusteeAttributes.TryGetValue(SettingsHelper.FormatScanSettingAttr(this.enumSetting.Key), out saved) && Enum.TryParse(saved, true, out state))
                this.enumSetting.State = state;
            OnLoadValues(this.enumSetting.State, trusteeAttributes, trusteeProvider);
        }

        /// <summary>
        /// Reads the value from the client's own settings (attribute [SETTINGS]name), or from the
        /// fallback attribute; the default is used when neither gives a value.
        /// </summary>
        protected void ReadClientAttr(ITrusteeInfoProvider trusteeProvider, string attribute, string fallbackAttribute = null)
        {
            foreach (string name in new[] { attribute, fallbackAttribute })
            {
                if (string.IsNullOrEmpty(name))
                    continue;
                string value = trusteeProvider == null ? null : trusteeProvider.GetAttribute(SettingsHelper.FormatClientSettingAttr(name));
                if (value != null && OnReadValue(value, SettingLocations.FromClient | SettingLocations.UserAttribute))
                    return;
            }
            OnSetDefaultValue();
        }

        /// <summary>
        /// Reads the value saved by the scanning program (under attribute, or the setting's own
        /// name when attribute is empty), else from the client's fallback attribute; the default
        /// is used when neither gives a value.
        /// </summary>
        protected void ReadScanningAttr(IDictionary<string, string> trusteeAttributes, string attribute, string clientFallbackAttribute = null)
        {
            string value;
            string name = string.IsNullOrEmpty(attribute) ? this.setting.Key : attribute;
            if (trusteeAttributes.TryGetValue(SettingsHelper.FormatScanSettingAttr(name), out value)
                && OnReadValue(value, SettingLocations.FromScanning | SettingLocations.UserAttribute))
                return;
            if (!string.IsNullOrEmpty(clientFallbackAttribute)
                && trusteeAttributes.TryGetValue(SettingsHelper.FormatClientSettingAttr(clientFallbackAttribute), out value)
                && OnReadValue(value, SettingLocations.FromClient | SettingLocations.UserAttribute))
                return;
            OnSetDefaultValue();
        }

        /// <summary>
        /// Takes a read value; false when it is not usable.
        /// </summary>
        protected abstract bool OnReadValue(object value, SettingLocations location);

        protected abstract void OnLoadValues(TEnum state, IDictionary<string, string> trusteeAttributes, ITrusteeInfoProvider trusteeProvider);

        /// <summary>
        /// Whether the value is to be saved; lets the setting take the current session's value
        /// first.
        /// </summary>
        protected virtual bool OnUpdateSettingBeforeSave()
        {
            return true;
        }

        protected virtual void OnSetDefaultValue()
        {
            this.setting.State = this.setting.DefaultValue;
        }
    }
}
