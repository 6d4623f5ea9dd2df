/*
 * Defines a job item that returns recognized text for zones given by index and page index, with an
 * option to break paragraphs into lines. Validation requires at least one zone. InputXMLContainer
 * writes the zones, together with the EndOfLines flag, ahead of the base container's content, and
 * Load reads the flag and the zones back from XML. The explanatory comments are produced only in
 * verbose mode.
 */
using System.Activities;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.PropertyEditing;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
  /// <summary>
  /// Text recognition in zones of interest.
  /// </summary>
  [Designer(typeof(DynamicJobItemDesigner))]
  public class TextInZone : JobItem
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public TextInZone()
      : base()
    {
      clsid = @"{BA65C538-C287-4766-966D-6B0F63064091}";
      clsids.Add(@"{9CEBDB0E-A5C0-45F7-A9C1-0926AA2310CB}");
    }


    /// <summary>
    /// Input zones.
    /// </summary>
    [Editor(typeof(CollectionPropertyValueEditor), typeof(DialogPropertyValueEditor))]
    [Category("Input")]
    [Description("Edit input zones.")]
    [DisplayName("Zones")]
    public List<IndexedZone> Zones { get; set; }

    /// <summary>
    /// Break paragraphs into lines.
    /// </summary>
    [Category("Input")]
    [Description("Break paragraphs into lines.")]
    [DisplayName("Break paragraphs")]
    public bool EndOfLines { get; set; }

    [SuppressMessage("Microsoft.Usage", "CA1801"), EditorBrowsable(EditorBrowsableState.Never)]
    protected override void CacheMetadata(CodeActivityMetadata metadata)
    {
        base.CacheMetadata(metadata);
        // A null list and an empty list are treated alike here.
        if (Zones == null || Zones.Count == 0)
        {
            metadata.AddValidationError("Zones are required.");
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
    {
      XContainer container = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);

      if ((Zones != null) && (Zones.Count != 0))
      {
        XElement zones = new XElement("Zones");

        foreach (IndexedZone zone in Zones)
        {
          // Each zone writes its own element and shares the input-file index by reference, so any
          // change one zone makes is seen by the next.
          XElement element = zone.Store(ref inputfileindex); 
          zones.Add(element);
        }

        container.AddFirst(zones);
         
        // The comments are pushed to the front one by one, so they appear in the reverse of the
        // order written here.
        if (VerboseXMLInput)
        {
          zones.AddFirst(new XComment(@"""UnitType"" tag and ""PageCoordinates"" tag must be defined to retrieve the appropriate additional information about zone."));
          zones.AddFirst(new XComment(@"e.g. -1 means the last page."));
          zones.AddFirst(new XComment(@"If ""value"" is a negative integer then indexing starts from last page."));
          zones.AddFirst(new XComment(@"""value"" attribute of the ""Page"" tag can be any integer or any value from DormeTra.RendaVan.JobDesign.SPECIALINDEX enumeration"));
          zones.AddFirst(new XComment(@"A zone of interest is defined with its index and page index."));

          container.AddFirst(new XComment("Definition of the zones."));
        }

        #region EndOfLines

        // Emitted only when zones exist. Because it is added after them with AddFirst, the final
        // order is the EndOfLines comment, EndOfLines, the zones comment, then Zones.
        XElement bbreakLines = new XElement("EndOfLines");
        bbreakLines.Add(new XAttribute("type", "boolean"));
        bbreakLines.Add(new XAttribute("value", EndOfLines));
        container.AddFirst(bbreakLines);

        if (VerboseXMLInput)
          container.AddFirst(new XComment("Break paragragraphs into lines."));

        #endregion End Of Lines

      }
      return container;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override List<XComment> Comments()
    {
      List<XComment> list = null;
      if (VerboseXMLInput)
      {
        list = base.Comments();
        list.Add(new XComment(string.Format(@"""{0}"" job item returns the recognized text in the specified zone(s) of the required page(s).", GetType().Name)));
        list.Add(new XComment(@"For details see DormeTra.RendaVan.Page.CharacterArray."));
      }

      return list;
    }

    /// <summary>
    /// Fills properties with values from xml.
    /// </summary>
    /// <param name="node">Xml.</param>

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override void Load(XElement node)
    {
      base.Load(node);

        // A missing attribute and a value that bool.TryParse rejects both leave EndOfLines false.
        var eol = node.XPathEvaluate(".//EndOfLines/@value").Cast<XAttribute>().FirstOrDefault();
        var boolTmp = false;

        if (eol != null)
            bool.TryParse(eol.Value, out boolTmp);

        EndOfLines = boolTmp;


        // A fresh list each time, so loading XML without zones yields an empty list, which
        // CacheMetadata then reports.
        Zones = new List<IndexedZone>();
      // Only Zone elements directly under a Zones element are read, and each fills a new
      // IndexedZone through its own Load.
      foreach (var zonenode in node.XPathEvaluate(".//Zones/Zone").Cast<XElement>())
      {
        IndexedZone zone = new IndexedZone();
        zone.Load(zonenode);
        Zones.Add(zone);
      }
    }
  }
}
