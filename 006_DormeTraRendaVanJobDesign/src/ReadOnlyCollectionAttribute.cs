/*
 * Marks an activity property whose collection CollectionPropertyValueEditor opens read-only.
 */
namespace DormeTra.RendaVan.JobDesign
{
    using System;

    public class ReadOnlyCollectionAttribute : Attribute
    {
        public ReadOnlyCollectionAttribute()
        {

        }
    }
}
