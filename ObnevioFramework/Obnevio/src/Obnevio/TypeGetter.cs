using System;
using System.Reflection;

namespace Obnevio
{
    /// <summary>
    /// Resolves a type from its assembly-qualified name. When the exact name does not resolve (a
    /// version or key token that differs), the type is looked up by its full name in the named
    /// assembly and then in every loaded assembly.
    /// </summary>
    public static class TypeGetter
    {
        public static Type GetType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
                return null;
            Type type = Type.GetType(typeName, false);
            if (type != null)
                return type;
            string[] parts = typeName.Split(',');
            string fullName = parts[0].Trim();
            if (parts.Length > 1)
            {
                try
                {
                    type = Assembly.Load(parts[1].Trim()).GetType(fullName, false);
                }
                catch (Exception)
                {
                }
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (type != null)
                    break;
                type = assembly.GetType(fullName, false);
            }
            return type;
        }
    }
}
