// Stand-in for the registration of the repository server's COM client library: Mono has no COM
// class registry, and Type.GetTypeFromCLSID looks a class id up in a table of its own before it
// makes a COM class for it. Entering the classes of this library there, when the library is first
// used, lets Activator.CreateInstance(Type.GetTypeFromCLSID(id)) make them.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace LFSO120Lib
{
    internal static class Registration
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register()
        {
            FieldInfo table = Type.GetType("System.RuntimeType").GetField("clsid_types", BindingFlags.NonPublic | BindingFlags.Static);
            if (table == null)
            {
                return;
            }
            var types = (Dictionary<Guid, Type>)table.GetValue(null);
            if (types == null)
            {
                table.SetValue(null, types = new Dictionary<Guid, Type>());
            }
            lock (types)
            {
                foreach (Type type in new[] { typeof(LFConnectionClass), typeof(LFDocumentClass), typeof(LFEntryListingParamsClass) })
                {
                    types[type.GUID] = type;
                }
            }
        }
    }
}
