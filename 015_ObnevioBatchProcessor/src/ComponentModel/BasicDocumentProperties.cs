/*
 * Hides the folder path and document length from property browsing for basic document classes,
 * while both overrides only forward to ScanningDocumentProperties and keep its behavior.
 */
using System.ComponentModel;

namespace Obnevio.BatchProcessor.ComponentModel
{
    [BPItem]
    [SRBitmap("DocumentClass")]
    public class BasicDocumentProperties : ScanningDocumentProperties
    {
        [Browsable(false)]
        public override string FolderPath
        {
            get { return base.FolderPath; }
            set { base.FolderPath = value; }
        }

        [Browsable(false)]
        public override int DocumentLength
        {
            get
            {
                return base.DocumentLength;
            }
            set
            {
                base.DocumentLength = value;
            }
        }
    }
}
