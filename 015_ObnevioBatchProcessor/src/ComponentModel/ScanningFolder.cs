/*
 * Folder for scanning whose rename permission comes from ScanSettings.Current: denied while folder
 * paths are protected or a scan into an existing document is running.
 */
using Obnevio.BatchProcessor.ComponentModel.Design;
using Obnevio.BatchProcessor.Scanning;
using System.ComponentModel;

namespace Obnevio.BatchProcessor.ComponentModel
{
    [
    Designer(typeof(ScanningFolderDesigner), typeof(BPItemDesigner))
    ]
    internal class ScanningFolder : Folder
    {
        [Browsable(false)]
        public override bool CanRename
        {
            get
            {
                return !ScanSettings.Current.IsItemProtected(ProtectedItems.FolderPaths) && !ScanSettings.Current.ScanningIntoDocument;
            }
        }
    }
}
