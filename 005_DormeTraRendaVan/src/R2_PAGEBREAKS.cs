/*
 * Three page-break choices, numbered 0 to 2 in declaration order.
 */
namespace DormeTra.RendaVan
{
    public enum R2_PAGEBREAKS
    {
        R2_PB_NEVER,
        R2_PB_ALWAYS,
        R2_PB_AUTO
    }
}
