/*
 * Defines a relative-page workflow job item set up for recognition. The constructor fixes its
 * identifier, sets the type to CWFF_RECOGNIZE and marks XML output as not required.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Linq;
using CSDK = DormeTra;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
  /// <summary>
  /// Recognition of qualified page.
  /// </summary>
  [Designer(typeof(DynamicJobItemDesigner))]
  public class RecognizeQualifiedPage : RelativePageWorkflow
  {
    public RecognizeQualifiedPage()
      : base()
    {
      clsid = @"{FA21BD33-1956-4DE1-BEC8-4BE1ED63F0D7}";

      type = WORKFLOWTYPE.CWFF_RECOGNIZE;

      XMLOutputRequired = false;
    }

    internal override void AppendComments(List<XComment> list)
    {
      // Its own sentence goes in before the base's, so it heads the list.
      list.Add(new XComment(String.Format(@"""{0}"" job item recognizes the required page(s).", GetType().Name)));
      base.AppendComments(list); 
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal new static bool Upgrade(IEnumerable<XElement> elements, XmlNameTable table)
    {
      return Workflow.Upgrade(elements, table);
    }
  }
}
