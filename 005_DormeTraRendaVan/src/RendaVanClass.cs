/*
 * Abstract base for the managed wrappers. strStack carries the creation stack recorded by
 * CDebugObjects.Debug, and every subclass must supply RendaVanInterface, its underlying interface
 * object.
 */
using System.ComponentModel;

namespace DormeTra.RendaVan
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class RendaVanClass
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal string strStack;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal abstract object RendaVanInterface { get; }

        public RendaVanClass()
        {
        }
    }
}
