/*
 * Choices for the starting text font: the client's setting or custom.
 */
namespace Obnevio.BatchProcessor.Scanning.Settings
{
    enum StartingTextFontSetting
    {
        ClientSetting = 0,
        Custom = 1
    }
}
