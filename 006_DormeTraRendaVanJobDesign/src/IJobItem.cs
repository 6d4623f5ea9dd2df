using System;
using System.Activities.Presentation.Model;
using System.Collections.Generic;
using System.Xml.Linq;

namespace DormeTra.RendaVan.JobDesign
{
    /// <summary>
    /// A part of a job that describes itself in the job XML: a job item or a container of them.
    /// </summary>
    public interface IJobItem
    {
        XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex);
        List<XComment> Comments();
    }

    /// <summary>
    /// What a container asks of its children: dependencies, lookup by id and clearing results.
    /// </summary>
    internal interface IJobItemInternal
    {
        void CleanDependencies();
        string UpdateDependency(string id, ModelTreeManager manager);
        bool IsJobItemTypeOnPath(JobItem jobitemonpathend, Type jobitemtype, out bool pathendfound);
        JobItem FindJobItem(string id);
        void CleanErrors();
    }
}
