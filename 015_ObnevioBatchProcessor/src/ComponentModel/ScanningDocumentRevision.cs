/*
 * Declares a scanning document revision: a non-admin BPItem adding no members.
 */
using Obnevio.BatchProcessor.ComponentModel;

namespace Obnevio.BatchProcessor.ComponentModel
{
    [BPItem(AdminItem = false)]
    public class ScanningDocumentRevision : DocumentRevision
    {
        public ScanningDocumentRevision()
        {
        }
    }
}
