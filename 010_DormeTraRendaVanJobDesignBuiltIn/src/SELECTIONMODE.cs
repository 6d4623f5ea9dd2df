/*
 * Selection modes with Description labels and fixed values 0 to 3. The last two first clear or
 * fill the whole selection, then apply the opposite action.
 */
using System.ComponentModel;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    [TypeConverter(typeof(CustomizedEnumConverter<SELECTIONMODE>))]
    public enum SELECTIONMODE
    {
        [Description("Select")]
        SELECTIONMODE_SELECT = 0,
        [Description("Deselect")]
        SELECTIONMODE_DESELECT = 1,
        [Description("Deselect all and then select")]
        SELECTIONMODE_DESELECT_ALL_AND_SELECT = 2,
        [Description("Select all and then deselect")]
        SELECTIONMODE_SELECT_ALL_AND_DESELECT = 3
    }
}
