/*
 * Code-behind half of a partial ResourceDictionary whose constructor adds no work of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Runtime.CompilerServices;
using DormeTra.RendaVan.JobDesign;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    internal partial class JobDesignerResources : ResourceDictionary
    {
        public JobDesignerResources()
        {
        }
    }
}
