namespace DormeTra.Objects
{
    using System;

    /// <summary>
    /// A class of a document classification project
    /// </summary>
    public class DCClass
    {
        internal IntPtr hClass;

        internal DCClass(IntPtr handle)
        {
            hClass = handle;
        }
    }
}
