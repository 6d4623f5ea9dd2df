namespace DormeTra.Objects
{
    using System;

    /// <summary>
    /// A training document (one page of an image file) of a classification project class
    /// </summary>
    public class DCDocument
    {
        internal IntPtr hDocument;

        internal DCDocument(IntPtr handle)
        {
            hDocument = handle;
        }
    }
}
