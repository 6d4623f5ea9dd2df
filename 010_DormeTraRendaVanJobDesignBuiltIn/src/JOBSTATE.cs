/*
 * Three job states, implicitly numbered 0 (EXECUTING) through 2 (INVALID).
 */
namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    public enum JOBSTATE
    {
        EXECUTING,
        VALID,
        INVALID
    }
}
