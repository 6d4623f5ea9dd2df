/*
 * Values are positions, not resolutions: R2_DPI_72 equals 2, R2_DPI_300 equals 6.
 */
namespace DormeTra.RendaVan
{
    public enum R2_PICTURES_DPI
    {
        R2_DPI_NONE,
        R2_DPI_ORIGINAL,
        R2_DPI_72,
        R2_DPI_100,
        R2_DPI_150,
        R2_DPI_200,
        R2_DPI_300
    };
}
