/*
 * Table retention modes 0 to 3; R2_TR_NUMBEROF, being 4, equals their count.
 */
namespace DormeTra.RendaVan
{
    public enum R2_TABLES_RETENTION
    {
        R2_TR_NONE,
        R2_TR_RETAIN,
        R2_TR_TO_TABBED,
        R2_TR_TO_SPACES,
        R2_TR_NUMBEROF
    };
}
