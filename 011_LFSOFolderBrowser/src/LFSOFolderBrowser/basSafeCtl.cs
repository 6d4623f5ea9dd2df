namespace LFSOFolderBrowser
{
    /// <summary>
    /// The control's safety settings: it is safe for scripting and for initialization. udtGUID is
    /// the interface id record the IObjectSafety members read.
    /// </summary>
    internal static class basSafeCtl
    {
        public static bool m_fSafeForScripting = true;

        public static bool m_fSafeForInitializing = true;

        public struct udtGUID
        {
            public int Data1;
            public short Data2;
            public short Data3;
            public byte[] Data4;

            public void Initialize()
            {
                Data4 = new byte[8];
            }
        }
    }
}
