/*
 * Chooses the repository volume that scans go into, keeping both the resolved VolumeProperties and
 * its numeric id in the base setting. On load, a volume given on the command line wins unless
 * scanning into a document. Otherwise the starting mode selects the client import default, the
 * volume of the command line entry, or the stored scan value. ReadVolume resolves an id or a name
 * through LfApiProvider and falls back to SetDefaultVolume, which prefers volume id 1 and then the
 * first listed volume; before a save, LastScanVolume mode copies the session document's volume id.
 */
namespace Obnevio.BatchProcessor.Scanning.Settings
{
    using System.Collections.Generic;
    using ComponentModel;

    internal class ScanSettingsVolume : StartupBaseSetting<StartingVolumeSetting, int>
    {
        /// <summary>
        /// ReadVolume and SetDefaultVolume set this field directly without touching Setting.State,
        /// so the stored id and this object can differ. The id is written by the Volume setter,
        /// OnReadValue and OnUpdateSettingBeforeSave.
        /// </summary>
        private VolumeProperties volume;

        public ScanSettingsVolume()
            : base("ScanVolumeSetting", "ScanVolume", StartingVolumeSetting.ClientImport, 1)
        {
        }

        public VolumeProperties Volume
        {
            get
            {
                return this.volume;
            }
            set
            {
                this.volume = value;
                // Assigning null clears the volume but leaves the previous id in place.
                if (this.volume != null)
                {
                    this.Setting.State = value.Id;
                }
            }
        }

        public StartingVolumeSetting VolumeSetting
        {
            get
            { 
                return this.EnumSetting.State; 
            }
            set
            { 
                this.EnumSetting.State = value; 
            }
        }

        protected override bool OnUpdateSettingBeforeSave()
        {
            //check for command line names
            if (ScanSettings.Current.InitializationValues.HasVolume)
            {
                return false;
            }
            if (this.VolumeSetting == StartingVolumeSetting.LastScanVolume
                && !ScanSettings.Current.ScanningIntoDocument)
            {
                this.Setting.State = ScanSession.CurrentSession.DocumentProperties.Volume.Id;
            }
            return true;
        }

        protected override void OnLoadValues( StartingVolumeSetting state,  IDictionary<string, string> trusteeAttributes, ITrusteeInfoProvider trusteeProvider )
        {
            //check for command line volumes
            if (!ScanSettings.Current.ScanningIntoDocument && ScanSettings.Current.InitializationValues.HasVolume)
            {
                if (ScanSettings.Current.InitializationValues.HasVolumeName)
                {
                    this.ReadVolume( ScanSettings.Current.InitializationValues.VolumeName, false, true );
                }
                else
                {
                    this.ReadVolume( ScanSettings.Current.InitializationValues.VolumeId, false );
                }
                return;
            }

            switch (state)
            {
                case StartingVolumeSetting.ClientImport:
                    this.ReadClientAttr( trusteeProvider, "ImportVolume", "ImportVolume" ); // read the client default
                    break;

                case StartingVolumeSetting.DefaultFolder:
                    this.FindScanFolderVolume();
                    break;

                case StartingVolumeSetting.LastScanVolume:
                case StartingVolumeSetting.Fixed:
                    this.ReadScanningAttr( trusteeAttributes, "ScanVolume", "ImportVolume" );
                    break;

                default:
                    break;
            }
        }

        protected override bool OnReadValue( object value, SettingLocations location )
        {
            var s = value as string;
            if (s != null && int.TryParse( s, out var id ))
            {
                // The parsed id is stored first, then re-formatted for ReadVolume, so "007" is
                // stored as 7 and looked up as "7". An id of -1 sends the lookup to the command
                // line entry's folder.
                this.Setting.State = id;
                this.ReadVolume( id.ToString(), false );
                return true;
            }
            return false;
        }

        private void ReadVolume(object scanVolume, bool useDefaultValue)
        {
            this.ReadVolume(scanVolume, useDefaultValue, false);
        }

        private void ReadVolume( object scanVolume, bool useDefaultValue, bool useName )
        {
            var s = scanVolume as string;
            if (useDefaultValue || string.IsNullOrEmpty( s ))
            {
                this.SetDefaultVolume();
            }
            else
            {
                var properties = new VolumeProperties();

                int id;
                // A number is treated as an id only when useName is false; with useName true, text
                // such as "5" is looked up as a name with id -1. FindScanFolderVolume calls back
                // with useName true, so the -1 branch cannot loop.
                if (!useName && int.TryParse( s, out id ))
                {
                    if (id == -1)
                    {
                        this.FindScanFolderVolume();
                        return;
                    }

                    properties.Id = id;
                    properties.Name = string.Empty;
                }
                else
                {
                    properties.Id = -1;
                    properties.Name = s;
                }

                // UpdateVolume fills in the properties. If it fails, SetDefaultVolume is used
                // instead of the requested volume.
                if (!LfApiProvider.InfoProvider.UpdateVolume( properties ).Success)
                {
                    this.SetDefaultVolume();
                }
                else
                {
                    this.volume = properties;
                }
            }
        }

        protected override void OnSetDefaultValue()
        {
            this.SetDefaultVolume();
        }

        private void SetDefaultVolume()
        {
            // The list is copied once and searched for id 1. With no such volume the first listed
            // one is taken, and with an empty list the current volume is left unchanged.
            var volumes = new List<VolumeProperties>( LfApiProvider.InfoProvider.Volumes );
            foreach (var volume in volumes)
            {
                if (volume.Id == 1)
                {
                    this.volume = volume;
                    return;
                }
            }

            if (volumes.Count > 0)
            {
                this.volume = volumes[0];
            }
        }

        private void FindScanFolderVolume()
        {
            if (ScanSettings.Current.ScanningIntoDocument)
            {
                return;
            }

            var entry = new EntryProperties();
            entry.Id = ScanSettings.Current.CommandLine.EntryId;
            // The command line entry is looked up with only its volume requested, and that volume
            // is then resolved by name. A failed lookup falls back to the default volume.
            var entryResult = LfApiProvider.InfoProvider.UpdateEntry( entry, UpdateEntryFlags.Volume );

            if (entryResult.Success)
            {
                this.ReadVolume( entryResult.Item.Volume.Name, false, true );
            }
            else
            {
                this.SetDefaultVolume();
            }
        }
    }
}
