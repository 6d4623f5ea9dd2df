namespace DormeTra.Objects
{
    using System.Threading;

    /// <summary>
    /// A collection of engine settings. The engine keeps the values under the collection's ID;
    /// ID 0 holds the defaults, each new collection gets an ID of its own.
    /// </summary>
    public class SettingCollection
    {
        private static int lastID;

        internal readonly int settingID;

        /// <summary />
        public SettingCollection()
        {
            settingID = Interlocked.Increment(ref lastID);
        }
    }
}
