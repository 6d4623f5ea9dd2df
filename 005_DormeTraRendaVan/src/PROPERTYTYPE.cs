/*
 * Numbers six property value kinds 1 to 6, so default(PROPERTYTYPE), being 0, matches no member.
 */
using System.Runtime.InteropServices;

namespace DormeTra.RendaVan
{
    [GuidAttribute("FCA09A4C-2781-4105-BCED-6BC2D9B496D0")]
    public enum PROPERTYTYPE
    {
        PROPERTY_BOOL = 1,
        PROPERTY_STRING = 2,
        PROPERTY_LONG = 3,
        PROPERTY_DOUBLE = 4,
        PROPERTY_ENUM = 5,
        PROPERTY_GROUP = 6
    }
}
