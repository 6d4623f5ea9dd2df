/*
 * Internal text kinds, XML or CSharp, implicitly numbered 0 and 1.
 */
namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    internal enum TextType
    {
        XML,
        CSharp
    }
}
