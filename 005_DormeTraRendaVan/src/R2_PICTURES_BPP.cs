/*
 * Picture color depth choices numbered 0 to 3; R2_BPP_24BPP equals 3.
 */
namespace DormeTra.RendaVan
{
    public enum R2_PICTURES_BPP
    {
        R2_BPP_ORIGINAL,
        R2_BPP_BLACKANDWHITE,
        R2_BPP_GRAYSCALE,
        R2_BPP_24BPP
    };
}
