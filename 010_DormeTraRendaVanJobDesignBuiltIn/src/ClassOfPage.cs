/*
 * Job item that passes a list of page indices into the XML input block and restores that list from
 * XML. InputXMLContainer prepends a Pages array to the base container only when the list has
 * entries. Load rebuilds the list by parsing every Page value under the given node. Comments adds
 * description lines only in verbose mode. Unlike the two items that carry an AdditionalZones flag,
 * this constructor leaves XMLOutputRequired at whatever the base sets.
 */
using System;
using System.ComponentModel;
using System.Activities;
using System.Activities.Presentation;
using System.Activities.Validation;
using System.Activities.XamlIntegration;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xaml;
using System.Windows.Markup;
using System.Activities.Presentation.PropertyEditing;

using OmniPageJob = DormeTra.RendaVan.JobDesign;
using DormeTra.RendaVan.JobDesign;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
	//--------------------------------------------------------------------------------
	/// <summary>
	/// Gets the classification info of the required page(s).
	/// </summary>
	/// 
	[Designer(typeof(DynamicJobItemDesigner))]
	public class ClassOfPage : JobItem
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public ClassOfPage()
			: base()
		{
			clsid = "{4A34475E-196A-4741-AD6F-B8AEDD65460E}";
		}

		#endregion //Constructors

		#region Arguments

		/// <summary>
		/// Gets or sets the input page indices.
		/// </summary>
		[Editor(typeof(CollectionPropertyValueEditor), typeof(DialogPropertyValueEditor))]
		[Category("Input")]
		[UniqueCollection]
		[Description("Edit input page indices.")]
		[DisplayName("Pages")]
		public List<Index> Pages { get; set; }
		#endregion //Arguments

		#region XML

		#region XML Input

		/// <summary>
		/// Provides the XML container that is needed to execute the job item.
		/// </summary>
		/// <returns>Returns the container</returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public override XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
		{
			XContainer containerbase = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
			// A null or empty list produces no Pages element, and the base container is returned
			// unchanged.
			if (Pages != null && Pages.Count != 0)
			{
				XElement xpagesnode = new XElement("Pages");
				xpagesnode.Add(new XAttribute("type", "array"));
				foreach (Index p in Pages)
				{
					// Null entries are skipped. Each remaining index is written via ToString, the
					// same text that Load later passes back to Index.Parse, so a list [1, null,
					// -1] yields two Page elements.
					if (p == null) continue;
					XElement xptypenode = new XElement("Page");
					xptypenode.Add(new XAttribute("type", "integer"));
					xptypenode.Add(new XAttribute("value", p.ToString()));
					xpagesnode.Add(xptypenode);
				}
				containerbase.AddFirst(xpagesnode);

				//---verbose xml
				if (VerboseXMLInput)
				{
					// Added in reverse because AddFirst prepends, so inside Pages they read: the
					// value description, then the rule for negative values, then the -1 example.
					xpagesnode.AddFirst(new XComment("e.g. -1 means the last page."));
					xpagesnode.AddFirst(new XComment("If \"value\" is a negative integer then indexing starts from last page."));
					xpagesnode.AddFirst(new XComment("\"value\": any integer or any value from DormeTra.RendaVan.JobDesign.SPECIALINDEX enumeration"));
					containerbase.AddFirst(new XComment("Definition of the input page indices in an array."));
				}
			}
			return containerbase;
		}

		/// <summary>
		/// Reserved for OmniPage CSDK internal usage.
		/// </summary>
		/// 
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public override List<XComment> Comments()
		{
			// Stays null unless verbose input is on; callers receive null rather than an empty
			// list.
			List<XComment> comments = null;

			if (VerboseXMLInput)
			{
				comments = base.Comments();
				comments.Add(new XComment(string.Format("\"{0}\" job item returns the classification info of the required page(s).", this.GetType().Name)));
				comments.Add(new XComment("If the collection is empty then every pages will be included."));
				comments.Add(new XComment("For details see DormeTra.RendaVan.Page.ClassificationInfo."));
			}

			return comments;
		}
		#endregion //XML Input

		#region XML Output

		/// <summary>
		/// Reserved for OmniPage CSDK internal usage.
		/// </summary>
		/// 
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public override void Load(XElement node)
		{
			base.Load(node);

			// Always a fresh list, so XML without Page elements gives an empty list rather than
			// null. Entries follow the document order in which .//Page/@value finds them.
			this.Pages = new List<Index>();
			{
				foreach (XAttribute xattr in node.XPathEvaluate(@".//Page/@value").Cast<XAttribute>())
				{
					this.Pages.Add(Index.Parse(xattr.Value));
				}
			}
		}
		#endregion //XML Output

		#endregion // XML
	}
}
