/*
 * Event data that hands subscribers a progress-monitor value together with an error value.
 */
using System;
using System.Security;
using DormeTra.ArgTypes;

namespace DormeTra.Objects
{
    [SecuritySafeCritical]
    public class ProgressEventArgs : EventArgs
    {
        public PROGRESSMONITOR Monitor;
        public RECERR Error;
    }
}
