/*
 * When a debugger was attached as this type initialised, records a short creation stack trace on a
 * RendaVanClass object into its strStack field. SearchText writes that text out on its
 * Dispose(false) path.
 */
using System.Diagnostics;
using System.Security;
using System.Text;
using System.Threading;

namespace DormeTra.RendaVan
{
    internal class CDebugObjects
    {
        /// <summary>
        /// Read once when the type is initialised, so attaching a debugger later does not turn
        /// tracing on.
        /// </summary>
        internal static bool bDebug = Debugger.IsAttached;

        /// <summary>
        /// A single builder is shared by all callers, and each use of it happens under a Monitor
        /// lock on the builder itself.
        /// </summary>
        internal static StringBuilder pStringBuilder = new StringBuilder();

        [SecuritySafeCritical]
        internal static void Debug(RendaVanClass obj)
        {
            if (bDebug)
            {
                int num;

                // Skips the three innermost frames and captures file and line information where
                // symbols allow.
                StackTrace trace = new StackTrace(3, true);
                
                Monitor.Enter(pStringBuilder);
                
                try
                {
                    // Clears whatever the previous caller left in the shared builder.
                    pStringBuilder.Remove(0, pStringBuilder.Length);
                    pStringBuilder.AppendFormat("!!!RENDAVAN LEAK: {0}\n", obj.GetType().ToString());
                    // Keeps at most three frames, or fewer when the trace is shorter.
                    for (num = 0; (num < trace.FrameCount) && (num < 3); num++)
                    {
                        StackTrace trace2 = new StackTrace(trace.GetFrame(num));
                        pStringBuilder.Append(trace2.ToString());
                    }
                    // The string is taken inside the lock, so later reuse of the builder cannot
                    // change it.
                    obj.strStack = pStringBuilder.ToString();
                }
                finally
                {
                    Monitor.Exit(pStringBuilder);
                }
            }
        }
    }
}
