/*
 * Keeps the scanning window's layout choices as keyed UI settings: orientation, splitter
 * positions, thumbnail size, status bar, toolbar and zoom. It stores them all as one combined
 * string attribute. The Settings property fills the list on first use and picks its splitter or
 * orientation entry by application type. SaveValues joins the listed settings through
 * SettingsHelper and writes them to the trustee provider. LoadValues splits the stored string and
 * routes each known key to LoadSetting, which parses the text into the matching setting; the
 * public properties read and write the same setting objects, so their values are what the next
 * save writes.
 */
namespace Obnevio.BatchProcessor.Scanning.Settings
{
    using System;
    using System.Collections.Generic;
    using BatchProcessor.UI;
    using ComponentModel;

    internal class DisplaySettings : IScanSettingProvider
    {
        /// <summary>
        /// Empty until the Settings getter first runs. Its contents and order are what SaveValues
        /// writes, and its entries are the only settings LoadValues can match by key.
        /// </summary>
        private readonly List<Runtime.IUISetting> settingsList;

        public DisplaySettings()
        {
            this.settingsList = new List<Runtime.IUISetting>();
        }

        private void InitializeList()
        {
            // The application type decides the one mode-specific entry: Standard keeps the tree
            // splitter distance, while Basic, Intuition and any other type keep the basic
            // orientation flag instead. A stored key for the entry that is not listed is ignored
            // on load.
            var mode = ScanSettings.Current.CommandLine.ApplicationType;

            this.settingsList.Add( this.imageTextOrientation );
            this.settingsList.Add( this.imageTextSplitterDistance );

            switch (mode)
            {
            case ScanningApplicationType.Standard:
                this.settingsList.Add( this.treeSplitterDistance );
                break;

            case ScanningApplicationType.Basic:
            case ScanningApplicationType.Intuition:
            default:
                this.settingsList.Add( this.basicOrientation );
                break;
            }

            this.settingsList.Add( this.thumbnailSize );
            this.settingsList.Add( this.showStatusBar );
            this.settingsList.Add( this.loadEngineToolbar );
            this.settingsList.Add( this.imageZoom );
        }

        /// <summary>
        /// Each field pairs the short key used in the combined string with its default, which stays
        /// in effect until a stored value parses. Field initializers run before the constructor, so
        /// these objects exist by the time InitializeList adds them.
        /// </summary>
        private readonly Runtime.UISetting<ImageTextDisplayStyle> imageTextOrientation = new Runtime.UISetting<ImageTextDisplayStyle>( "ITO", default( ImageTextDisplayStyle ) );
        private readonly Runtime.UISetting<bool> basicOrientation = new Runtime.UISetting<bool>( "BASO", true );
        private readonly Runtime.UISetting<float> imageTextSplitterDistance = new Runtime.UISetting<float>( "ITSD", 0.5f );
        private readonly Runtime.UISetting<int> treeSplitterDistance = new Runtime.UISetting<int>( "TSD", -1 );
        private readonly Runtime.UISetting<int> thumbnailSize = new Runtime.UISetting<int>( "TBNS", 8 );
        private readonly Runtime.UISetting<bool> showStatusBar = new Runtime.UISetting<bool>( "STB", true );
        private readonly Runtime.UISetting<bool> loadEngineToolbar = new Runtime.UISetting<bool>( "LET", true );
        private readonly Runtime.UISetting<int> imageZoom = new Runtime.UISetting<int>( "ZOOM", /* DOCUMENT_ZOOM */ -1 );

        private void LoadSetting( Runtime.IUISetting setting, string value )
        {
            // A text that names no ImageTextDisplayStyle member, or is null, makes Enum.Parse
            // throw an ArgumentException. It is swallowed here and control falls through to the
            // other checks; none of them match this object, so the old orientation is kept.
            try
            {
                if (ReferenceEquals( setting, this.imageTextOrientation ))
                {
                    this.imageTextOrientation.State = (ImageTextDisplayStyle)Enum.Parse( typeof( ImageTextDisplayStyle ), value, ignoreCase: true );
                    return;
                }
            }
            catch (ArgumentException)
            { }

            // The setting is found by reference identity against the fields. Each later branch
            // parses with TryParse and leaves the previous State untouched when the text does not
            // parse; for example "abc" for TBNS keeps the current size, 8 by default.
            float speed;
            if (ReferenceEquals( setting, this.basicOrientation ))
            {
                if (bool.TryParse( value, out bool orientation ))
                {
                    this.basicOrientation.State = orientation;
                }
                return;
            }

            if (ReferenceEquals( setting, this.imageTextSplitterDistance ))
            {
                if (float.TryParse( value, out speed ))
                {
                    this.imageTextSplitterDistance.State = speed;
                }
                return;
            }

            if (ReferenceEquals( setting, this.treeSplitterDistance ))
            {
                if (int.TryParse( value, out var distance ))
                {
                    this.treeSplitterDistance.State = distance;
                }
                return;
            }

            if (ReferenceEquals( setting, this.thumbnailSize ))
            {
                if (int.TryParse( value, out var size ))
                {
                    this.thumbnailSize.State = size;
                }
                return;
            }

            if (ReferenceEquals( setting, this.showStatusBar ))
            {
                if (bool.TryParse( value, out var show ))
                {
                    this.showStatusBar.State = show;
                }
                return;
            }

            if (ReferenceEquals( setting, this.loadEngineToolbar ))
            {
                if (bool.TryParse( value, out var load ))
                {
                    this.loadEngineToolbar.State = load;
                }
                return;
            }

            if (ReferenceEquals( setting, this.imageZoom ))
            {
                if (int.TryParse( value, out var zoom ))
                {
                    this.imageZoom.State = zoom;
                }
            }
        }

        #region IScanSettingProvider Members

        public IEnumerable<Runtime.IUISetting> Settings
        {
            get
            {
                // The list always holds seven entries once InitializeList has run, so it is filled
                // only once.
                if (this.settingsList.Count == 0)
                {
                    this.InitializeList();
                }

                return this.settingsList;
            }
        }

        public void SaveValues( ITrusteeInfoProvider trusteeProvider )
        {
            // The attribute name gets the per-user, per-application-type prefix from
            // SettingsHelper, so each user and mode has its own stored layout. Entries are joined
            // with the default ';' separator, matching the ';' LoadValues splits on.
            var settingName = SettingsHelper.FormatScanSettingAttr( "DisplaySettings" );
            var combined = SettingsHelper.CombineSettings( this.Settings );
            trusteeProvider.SetAttribute( settingName, combined );
        }

        public void LoadValues( IDictionary<string, string> trusteeAttributes, ITrusteeInfoProvider trusteeProvider )
        {
            var settingName = SettingsHelper.FormatScanSettingAttr( "DisplaySettings" );
            // With no stored attribute nothing is read and every setting keeps its current value.
            if (trusteeAttributes.ContainsKey( settingName ))
            {
                var combined = trusteeAttributes[settingName];
                SettingsHelper.ReadSettings( this.Settings, this.LoadSetting, combined, ';' );
            }
        }
        #endregion

        public ImageTextDisplayStyle ImageOrientation
        {
            get { return this.imageTextOrientation.State; }
            set { this.imageTextOrientation.State = value; }
        }

        public float ImageTextSplitterDistance
        {
            get { return this.imageTextSplitterDistance.State; }
            set { this.imageTextSplitterDistance.State = value; }
        }

        public bool BasicModeOrientation
        {
            get { return this.basicOrientation.State; }
            set { this.basicOrientation.State = value; }
        }

        public int TreeSplitterDifference
        {
            get { return this.treeSplitterDistance.State; }
            set { this.treeSplitterDistance.State = value; }
        }

        public int ThumbnailSize
        {
            get { return this.thumbnailSize.State; }
            set { this.thumbnailSize.State = value; }
        }

        public bool ShowStatusBar
        {
            get { return this.showStatusBar.State; }
            set { this.showStatusBar.State = value; }
        }

        public bool LoadEngineToolbar
        {
            get { return this.loadEngineToolbar.State; }
            set { this.loadEngineToolbar.State = value; }
        }

        public int ImageZoom
        {
            get { return this.imageZoom.State; }
            set { this.imageZoom.State = value; }
        }
    }
}
