/*
 * Defines a job item that returns zone information for the listed pages, each given by a source
 * file and page indices. It also carries a measurement unit, pixels by default, and a coordinate
 * system, II_ORIGINAL by default. CacheMetadata requires a file name on every listed source.
 * InputXMLContainer prepends Pages, then UnitType, then PageCoordinates to the base document. Load
 * reads the unit and coordinates, accepting numbers or names, and then the Source and Page values.
 * With VerboseXMLInput on, explanatory comments are added to the document and to Comments().
 */
using DormeTra.RendaVan;
using DormeTra.RendaVan.JobDesign;
using System;
using System.Activities.Presentation.PropertyEditing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
namespace DormeTra.RendaVan.JobDesign.BuiltIn
{

[DesignerAttribute(typeof(DynamicJobItemDesigner))]
public class ZonesOfQualifiedPage : JobItem
{
    public ZonesOfQualifiedPage()
    {
        clsid = "{C275F408-D762-4222-BA4A-917F19CD9C9C}";
        Unit = UNITTYPE.UNITTYPE_PIXEL;
        Coordinates = IMAGEINDEX.II_ORIGINAL;
    }
    [Editor(typeof(CollectionPropertyValueEditor), typeof(DialogPropertyValueEditor))]
    [CategoryAttribute("Input"), DescriptionAttribute("Edit input page indices."), DisplayNameAttribute("Pages")]
    public List<FileIndices> Pages { get; set; }
    [CategoryAttribute("Input"), DescriptionAttribute("Measurement unit."), DisplayNameAttribute("Unit")]
    public UNITTYPE Unit { get; set; }
    [CategoryAttribute("Input"), DescriptionAttribute("The coordinate system of the page(s)."), DisplayNameAttribute("Coordinates")]
    public IMAGEINDEX Coordinates { get; set; }

    protected override void CacheMetadata(System.Activities.CodeActivityMetadata metadata)
    {
        base.CacheMetadata(metadata);
        if (Pages is object)
        {
            foreach (FileIndices fi in Pages)
            {
                // Null entries are skipped. The early return reports at most one error, even when
                // several entries lack a file.
                if (fi is object && string.IsNullOrEmpty(fi.File))
                {
                    metadata.AddValidationError("File name is required.");
                    return;
                }
            }
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
    {
        var doc = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
        if (Pages is object && Pages.Count > 0)
        {
            var collection = new XElement("Pages");
            foreach (FileIndices source in Pages)
            {
                if (source is object)
                {
                    var element = new XElement("Source");
                    element.Add(new XAttribute("type", "string"));
                    // With an input file index, every Source takes its value from
                    // ParameterInputFile, which gets the index by reference. Otherwise environment
                    // variables in the entry's file are expanded, and a null or empty file gives
                    // an empty value.
                    if (inputfileindex.HasValue)
                        element.Add(new XAttribute("value", ParameterInputFile(ref inputfileindex)));
                    else
                        element.Add(new XAttribute("value", Environment.ExpandEnvironmentVariables(!string.IsNullOrEmpty(source.File) ? source.File : "")));
                    // A source with no indices gets no SourcePages element, and null indices are
                    // skipped.
                    if (source.Pages is object && source.Pages.Count > 0)
                    {
                        var coll = new XElement("SourcePages");
                        coll.Add(new XAttribute("type", "array"));
                        foreach (Index page in source.Pages)
                        {
                            if (page is object)
                            {
                                var elem = new XElement("Page");
                                elem.Add(new XAttribute("type", "integer"));
                                elem.Add(new XAttribute("value", page.ToString()));
                                coll.Add(elem);
                            }
                        }
                        element.Add(coll);
                    }
                    collection.Add(element);
                }
            }
            doc.AddFirst(collection);
            if (VerboseXMLInput)
            {
                // Each AddFirst prepends, so these comments are added in reverse and read top-down
                // in the result.
                collection.AddFirst(new XComment("e.g. -1 means the last page in the source."));
                collection.AddFirst(new XComment("If \"value\" is a negative integer then indexing starts from last page of the source."));
                collection.AddFirst(new XComment("\"value\" attribute of the \"Page\" tag can be any integer or any value from DormeTra.RendaVan.JobDesign.SPECIALINDEX enumeration"));
                collection.AddFirst(new XComment("\"SourcePages\" tag contains page indices in an array."));
                collection.AddFirst(new XComment("\"value\" attribute of the \"Source\" tag refers to the source file."));
                doc.AddFirst(new XComment("For details see DormeTra.RendaVan.Page.GetImage and DormeTra.RendaVan.Image.GetOrigin."));
                doc.AddFirst(new XComment("A page of interest is defined with its origin i.e its source file and its index in the source file."));
                doc.AddFirst(new XComment("Definition of the input pages."));
            }
        }
        {
            // UnitType and PageCoordinates are written even when Pages is empty. Since each is
            // prepended in turn, the final order is the coordinates comment, PageCoordinates, the
            // unit comment, UnitType, then the page definitions and the base content.
            var element = new XElement("UnitType");
            element.Add(new XAttribute("type", "integer"));
            // The enum value is written as text, and Load parses that text as either an integer or
            // a member name.
            element.Add(new XAttribute("value", Unit));
            doc.AddFirst(element);
        }
        if (VerboseXMLInput)
        {
            doc.AddFirst(new XComment("The unit type of the sizes."));
        }
        {
            var element = new XElement("PageCoordinates");
            element.Add(new XAttribute("type", "integer"));
            element.Add(new XAttribute("value", Coordinates));
            doc.AddFirst(element);
        }
        if (VerboseXMLInput)
        {
            doc.AddFirst(new XComment("The coordinate system of the page(s)."));
        }
        return doc;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override List<XComment> Comments()
    {
        // When VerboseXMLInput is false this returns null, not an empty list.
        List<XComment> comments = null;
        if (VerboseXMLInput)
        {
            comments = base.Comments();
            comments.Add(new XComment(string.Format("\"{0}\" job item returns info about zones of the required page(s).", GetType().Name)));
            comments.Add(new XComment("If the collection is empty then every pages will be included."));
        }
        return comments;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override void Load(XElement node)
    {
        base.Load(node);
        {
            // Only the first UnitType value is used. If it is missing, Unit keeps its current
            // value, which is pixels on a newly constructed item.
            XAttribute matchedAttribute = ((IEnumerable)node.XPathEvaluate(".//UnitType/@value")).Cast<XAttribute>().FirstOrDefault();
            if (matchedAttribute is object)
            {
                int Int32val;
                // A numeric value must be a defined member: "2" is accepted only if some UNITTYPE
                // member equals 2, and otherwise an exception is thrown. Non-numeric text goes to
                // Enum.Parse, which throws on an unknown name.
                if (int.TryParse(matchedAttribute.Value, out Int32val))
                {
                    if (!Enum.IsDefined(typeof(UNITTYPE), Int32val))
                        throw new Exception("Invalid UNITTYPE value");
                    Unit = (UNITTYPE)Enum.ToObject(typeof(UNITTYPE), Int32val);
                }
                else
                    Unit = (UNITTYPE)Enum.Parse(typeof(UNITTYPE), matchedAttribute.Value);
            }
        }
        {
            // This follows the same rules as UnitType. A missing attribute leaves Coordinates
            // unchanged, and an undefined number or unknown name throws.
            XAttribute matchedAttribute = ((IEnumerable)node.XPathEvaluate(".//PageCoordinates/@value")).Cast<XAttribute>().FirstOrDefault();
            if (matchedAttribute is object)
            {
                int Int32val;
                if (int.TryParse(matchedAttribute.Value, out Int32val))
                {
                    if (!Enum.IsDefined(typeof(IMAGEINDEX), Int32val))
                        throw new Exception("Invalid IMAGEINDEX value");
                    Coordinates = (IMAGEINDEX)Enum.ToObject(typeof(IMAGEINDEX), Int32val);
                }
                else
                    Coordinates = (IMAGEINDEX)Enum.Parse(typeof(IMAGEINDEX), matchedAttribute.Value);
            }
        }
        // Pages is replaced outright, and Source elements are matched at any depth under the node,
        // in document order.
        Pages = new List<FileIndices>();
        foreach (XAttribute file in ((IEnumerable)node.XPathEvaluate(".//Source/@value")).Cast<XAttribute>())
        {
            var item = new FileIndices { File = file.Value };
            // An attribute's Parent is its Source element, so page indices come only from beneath
            // that Source.
            foreach (XAttribute page in ((IEnumerable)file.Parent.XPathEvaluate(".//Page/@value")).Cast<XAttribute>())
            {
                item.Pages.Add(Index.Parse(page.Value));
            }
            Pages.Add(item);
        }
    }
}
}
