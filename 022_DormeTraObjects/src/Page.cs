namespace DormeTra.Objects
{
    using System;

    /// <summary>
    /// A page image loaded by the engine
    /// </summary>
    public class Page
    {
        /// <summary>
        /// Engine image handle
        /// </summary>
        public IntPtr Handle { get; private set; }

        internal static Page CreatePage(IntPtr hImage, SettingCollection settings)
        {
            return new Page() { Handle = hImage };
        }
    }
}
