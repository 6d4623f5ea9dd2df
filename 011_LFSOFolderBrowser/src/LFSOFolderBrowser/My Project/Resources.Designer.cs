using System.Resources;

namespace LFSOFolderBrowser.My.Resources
{
    /// <summary>
    /// The dialog's captions, looked up by name with a language prefix (see
    /// frmBrowseFolders.LanguageISOToLanguage); the names without a prefix are English.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("LFSOFolderBrowser.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
