using System.Collections.Generic;

namespace Obnevio
{
    /// <summary>
    /// Named values. Reading a name that was never set gives null.
    /// </summary>
    public class PropertyBag : Dictionary<string, object>
    {
        public new object this[string name]
        {
            get
            {
                object value;
                return TryGetValue(name, out value) ? value : null;
            }
            set { base[name] = value; }
        }
    }
}
