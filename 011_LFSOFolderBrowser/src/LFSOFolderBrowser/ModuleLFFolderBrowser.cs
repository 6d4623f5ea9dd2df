/*
 * Static fields hold state shared by every control instance: credentials, database, paths, the
 * chosen folder and display options, with repository prefixing on by default.
 */
using LFSO120Lib;

namespace LFSOFolderBrowser
{
    internal static class ModuleLFFolderBrowser
    {
        public static string gstrUserName;

        public static string gstrPassword;

        public static string gstrSelFolder;

        public static string gstrDatabase;

        public static string gstrInitialPath;

        public static LFDatabase gLFDatabase;

        public static int gContainerWindowHandle;

        public static bool gPrefixRepository = true;

        public static string gstrLanguage;
    }
}
