/*
 * Lists header retention modes 0 to 5; R2_HR_NUMBEROF, being 6, equals their count.
 */
namespace DormeTra.RendaVan
{
    public enum R2_HEADERS_RETENTION
    {
        R2_HR_NONE,
        R2_HR_AUTO,
        R2_HR_BOXES,
        R2_HR_TABBEDBOX,
        R2_HR_TABBED,
        R2_HR_CONVERT,
        R2_HR_NUMBEROF
    }
}
