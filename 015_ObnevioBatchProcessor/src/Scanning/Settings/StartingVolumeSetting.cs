/*
 * Choices for the starting volume source, with explicit values from -2 to 1.
 */
namespace Obnevio.BatchProcessor.Scanning.Settings
{
    enum StartingVolumeSetting
    {
        ClientImport = -2,
        DefaultFolder = -1,
        LastScanVolume = 0,
        Fixed = 1
    }
}
