namespace DormeTra.Objects
{
    using DormeTra.ArgTypes;
    using System;

    /// <summary>
    /// An error returned by the engine
    /// </summary>
    public class CSDKException : Exception
    {
        internal CSDKException(RECERR error)
            : base("Engine error " + error)
        {
        }

        /// <summary>
        /// Throws for an error code; for a warning (a positive code) only when warnings is true.
        /// </summary>
        internal static void Check(RECERR err, bool warnings = true)
        {
            if (err < 0 || (warnings && err > 0))
                throw new CSDKException(err);
        }
    }
}
