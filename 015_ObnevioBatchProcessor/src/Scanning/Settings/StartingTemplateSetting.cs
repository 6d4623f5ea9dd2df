/*
 * Choices for where the starting template of a scan comes from.
 */
namespace Obnevio.BatchProcessor.Scanning.Settings
{
    enum StartingTemplateSetting
    {
        ClientImport = 0,
        LastScanValue = 1,
        ScanFolder = 2,
        Fixed = 3
    }
}
