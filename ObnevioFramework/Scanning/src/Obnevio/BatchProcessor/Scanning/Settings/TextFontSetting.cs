/*
 * Holds the text view's font and mirrors it as the font converter's invariant string in the saved
 * value, so the text read back on load can be converted into a Font again. The mode chooses the
 * source: in custom mode it is the scanning program's saved text, otherwise it is the client's
 * TextViewFont attribute.
 */
namespace Obnevio.BatchProcessor.Scanning.Settings
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using ComponentModel;

    /// <summary>
    /// The font of the text view: the client's setting or a custom one, saved as the font's text.
    /// </summary>
    internal class TextFontSetting : StartupBaseSetting<StartingTextFontSetting, string>
    {
        private Font font = SystemFonts.DefaultFont;

        public TextFontSetting()
            : base("TextFontSetting", "TextFont", StartingTextFontSetting.ClientSetting, string.Empty)
        {
        }

        public Font TextViewFont
        {
            get { return this.font; }
            set
            {
                // Null falls back to the system default font, and the saved text is rewritten on
                // every set.
                this.font = value ?? SystemFonts.DefaultFont;
                this.Setting.State = TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(this.font);
            }
        }

        public StartingTextFontSetting TextViewFontSetting
        {
            get { return this.EnumSetting.State; }
            set { this.EnumSetting.State = value; }
        }

        protected override void OnLoadValues(StartingTextFontSetting state, IDictionary<string, string> trusteeAttributes, ITrusteeInfoProvider trusteeProvider)
        {
            // Custom mode has no client fallback: without a saved value, the default font is used.
            if (state == StartingTextFontSetting.Custom)
                this.ReadScanningAttr(trusteeAttributes, string.Empty);
            else
                this.ReadClientAttr(trusteeProvider, "TextViewFont");
        }

        protected override bool OnReadValue(object value, SettingLocations location)
        {
            var text = value as string;
            if (string.IsNullOrEmpty(text))
                return false;
            // Text the converter cannot turn into a font counts as unusable, so the caller falls
            // back to the default instead of failing.
            try
            {
                this.TextViewFont = (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(text);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        protected override void OnSetDefaultValue()
        {
            this.TextViewFont = SystemFonts.DefaultFont;
        }
    }
}
