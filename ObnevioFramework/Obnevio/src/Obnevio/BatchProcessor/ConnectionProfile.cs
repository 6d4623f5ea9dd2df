namespace Obnevio.BatchProcessor
{
    /// <summary>
    /// A saved choice of server, repository and user to connect with.
    /// </summary>
    public class ConnectionProfile
    {
        public string Server { get; set; }
        public string Repository { get; set; }
        public string User { get; set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Repository) ? string.Empty : string.Format("{0}@{1} ({2})", Repository, Server, User);
        }
    }
}
