/*
 * Choices for how the starting document name of a scan is picked.
 */
namespace Obnevio.BatchProcessor.Scanning.Settings
{
    enum StartingDocumentNameSetting
    {
        AutonameSetting = 0,
        LastScanValue = 1,
        Blank = 2,
        Custom = 3
    }
}
