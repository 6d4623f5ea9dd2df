/*
 * Answers to a UI mode request. default(UIMODERESPONSE) is NOT_HANDLED, since it is the first
 * member (0).
 */
namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    public enum UIMODERESPONSE
    {
        UIMODERESPONSE_NOT_HANDLED,
        UIMODERESPONSE_ENTER,
        UIMODERESPONSE_WAIT,
        UIMODERESPONSE_DO_NOT_ENTER
    }
}
