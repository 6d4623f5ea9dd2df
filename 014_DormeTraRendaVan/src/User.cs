namespace DormeTra.RendaVan
{
    /// <summary>
    /// HRESULT values the job-item SDK returns to native callers.
    /// </summary>
    internal static class User
    {
        public const int S_OK = 0;
        public const int E_NOINTERFACE = unchecked((int)0x80004002);
        public const int DISP_E_PARAMNOTOPTIONAL = unchecked((int)0x8002000F);
    }
}
