/*
 * Names the converter kinds (image, text or all) and hides them from IntelliSense member lists.
 */
using System.ComponentModel;
namespace DormeTra.RendaVan.JobDesign.BuiltIn.CSDK
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum ConverterType
    {
        Image,
        Text,
        All
    }
}
