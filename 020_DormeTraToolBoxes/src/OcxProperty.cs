using System.Reflection;
using System.Windows.Forms;

namespace DormeTra.ToolBoxes
{
    /// <summary>
    /// Reads and writes a property of a hosted control by its name, late bound through the
    /// control's dispatch interface, for the wrappers that forward a property by name.
    /// </summary>
    internal static class OcxProperty
    {
        public static object Get(AxHost host, string name)
        {
            return Invoke(host, name, BindingFlags.GetProperty, AxHost.ActiveXInvokeKind.PropertyGet, null);
        }

        public static void Set(AxHost host, string name, object value)
        {
            Invoke(host, name, BindingFlags.SetProperty, AxHost.ActiveXInvokeKind.PropertySet, new object[] { value });
        }

        static object Invoke(AxHost host, string name, BindingFlags flags, AxHost.ActiveXInvokeKind kind, object[] args)
        {
            object oc = host.GetOcx();
            if (oc == null)
            {
                throw new AxHost.InvalidActiveXStateException(name, kind);
            }
            return oc.GetType().InvokeMember(name, flags, null, oc, args);
        }
    }
}
