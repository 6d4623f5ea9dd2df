/*
 * Tree node that pairs a Type with an XML element and holds child nodes, starting with none.
 */
using System;
using System.Collections.Generic;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    internal class JobItemDescriptor
    {
        public Type type;
        public System.Xml.Linq.XElement content;
        public List<JobItemDescriptor> children = new List<JobItemDescriptor>();
    }
}
