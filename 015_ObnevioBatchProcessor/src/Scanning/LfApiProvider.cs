/*
 * Keeps one shared repository information provider, created on demand from the scanning
 * application's connection factory and disposed on shutdown. Startup and the InfoProvider getter
 * create it only while the started flag is false. Shutdown disposes it and clears the flag, so the
 * next read builds a new one.
 */
using Obnevio.BatchProcessor.ComponentModel;

namespace Obnevio.BatchProcessor.Scanning
{
    public class LfApiProvider
    {
        private static IRepositoryInfoProvider infoProvider;

        private static bool isStarted;

        static public void Startup()
        {
            if (!isStarted)
            {
                infoProvider = ConnectionFactory.CreateRepositoryInformationProvider(null);
                isStarted = true;
            }
        }

        static internal IConnectionFactory ConnectionFactory
        {
            get { return ScanningApplication.ConnectionFactory; }
        }

        static public void Shutdown()
        {
            if (infoProvider != null)
            {
                infoProvider.Dispose();
                infoProvider = null;
            }
            // The flag is cleared even when no provider existed, so the next InfoProvider read
            // calls Startup again.
            isStarted = false;
        }

        static public IRepositoryInfoProvider InfoProvider
        {
            get 
            {
                if (!isStarted)
                    Startup();

                return infoProvider; 
            }
        }
    }
}
