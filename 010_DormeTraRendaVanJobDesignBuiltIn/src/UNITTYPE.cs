/*
 * Measurement units with Description labels and explicit values 0 to 3, so each unit keeps its
 * number even if the members are reordered.
 */
using System.ComponentModel;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    [TypeConverter(typeof(CustomizedEnumConverter<UNITTYPE>))]
    public enum UNITTYPE
    {
        [Description("Millimeter")]
        UNITTYPE_MILLIMETER = 0,
        [Description("Hundredth of inch")]
        UNITTYPE_HUNDREDTHINCH = 1,
        [Description("Pixel")]
        UNITTYPE_PIXEL = 2,
        [Description("Hundredth of percent")]
        UNITTYPE_HUNDREDTHPERCENT = 3,
    }
}
