/*
 * Choices for where the starting document signature of a scan comes from.
 */
namespace Obnevio.BatchProcessor.Scanning.Settings
{
    enum StartingDocumentSignatureSetting
    {
        ImportSetting = 0,
        LastScanValue = 1,
        Blank = 2
    }
}
