/*
 * Marks a collection property whose edited list CollectionPropertyValueEditor deduplicates before
 * writing back.
 */
namespace DormeTra.RendaVan.JobDesign
{
    using System;

    public class UniqueCollectionAttribute : Attribute
    {
        public UniqueCollectionAttribute()
        {
        }
    }
}
