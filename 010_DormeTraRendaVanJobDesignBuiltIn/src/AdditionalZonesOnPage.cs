/*
 * Job item that writes a list of page indices and a boolean flag into an XML input block, and
 * reads them back. InputXMLContainer extends the base container. It prepends a Pages array, but
 * only when the list has entries, and then prepends an AdditionalZones element, so the flag ends
 * up ahead of the pages. Load reverses this by running XPath queries for the same element names.
 * VerboseXMLInput decides whether inline XComments are written, and Comments only supplies its
 * extra explanatory text when that setting is on.
 */
using System;
using System.ComponentModel;
using System.Activities;
using System.Activities.Validation;
using System.Activities.XamlIntegration;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Linq;
using System.Xaml;
using System.Windows.Markup;
using System.Activities.Presentation.PropertyEditing;

using OmniPageJob = DormeTra.RendaVan.JobDesign;
using DormeTra.RendaVan.JobDesign;
using System.Windows;
using System.Activities.Presentation;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
	//--------------------------------------------------------------------------------
	/// <summary>
	/// Reserved for OmniPage CSDK internal usage.
	/// </summary>
	/// 
	[Designer(typeof(DynamicJobItemDesigner))]
	public class AdditionalZonesOnPage : JobItem
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public AdditionalZonesOnPage()
			: base()
		{
			clsid = "{E84DCCE6-1303-49BD-9845-C92E6DBA2FDA}";

			XMLOutputRequired = false;

			// The flag starts true, which matches the default Load uses when the XML has no
			// AdditionalZones value.
			AdditionalZones = true;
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

		/// <summary>
		/// Gets or sets the mark page for searching additional zones.
		/// </summary>
		[Category("Input")]
		[Description("Mark page for searching additional zones.")]
		[DisplayName("Additional zones")]
		public bool AdditionalZones { get; set; }
		#endregion //Arguments

		#region XML

		#region XML Input

		/// <summary>
		/// Registers the metadata of the job item.
		/// </summary>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		protected override void CacheMetadata(CodeActivityMetadata metadata)
		{
			base.CacheMetadata(metadata);
		}

		/// <summary>
		/// Provides the XML container that is needed to execute the job item.
		/// </summary>
		/// <returns>Returns the container</returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public override XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
		{
			XContainer containerbase = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
			// A null or empty list writes no Pages element at all; the verbose Comments text
			// describes that case as including every page.
			if (Pages != null && Pages.Count != 0)
			{
				XElement xpagesnode = new XElement("Pages");
				xpagesnode.Add(new XAttribute("type", "array"));
				foreach (Index p in Pages)
				{
					// Null entries are skipped, so a list [2, null, -1] yields two Page elements.
					// Their values come from Index.ToString, and Load later passes them back to
					// Index.Parse.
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
					// AddFirst prepends, so these three comments are added in reverse to appear
					// inside Pages in reading order: the value description, then the rule for
					// negative values, then the -1 example.
					xpagesnode.AddFirst(new XComment("e.g. -1 means the last page."));
					xpagesnode.AddFirst(new XComment("If \"value\" is a negative integer then indexing starts from last page."));
					xpagesnode.AddFirst(new XComment("\"value\": any integer or any value from DormeTra.RendaVan.JobDesign.SPECIALINDEX enumeration"));
					containerbase.AddFirst(new XComment("Definition of the input page indices in an array."));
				}
			}

			// Written after Pages but prepended, so the final order is the AdditionalZones
			// comment, AdditionalZones, the Pages comment, Pages, then whatever the base container
			// already held.
			XElement xadditionalzonesnode = new XElement("AdditionalZones");
			xadditionalzonesnode.Add(new XAttribute("type", "boolean"));
			xadditionalzonesnode.Add(new XAttribute("value", AdditionalZones.ToString()));
			containerbase.AddFirst(xadditionalzonesnode);
			//---verbose xml
			if (VerboseXMLInput)
			{
				containerbase.AddFirst(new XComment("Additional zones exist on page."));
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
			// Stays null when verbose input is off, so callers get null rather than an empty list.
			List<XComment> comments = null;

			if (VerboseXMLInput)
			{
				comments = base.Comments();
				comments.Add(new XComment(string.Format("\"{0}\" job item marks the required page(s) for searching additional zones.", this.GetType().Name)));
				comments.Add(new XComment(string.Format("If the collection is empty then every pages will be included.", this.GetType().Name)));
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

			//additional zones
			{
				// Only the first AdditionalZones value found anywhere below node is used.
				XAttribute xattr = node.XPathEvaluate(@".//AdditionalZones/@value").Cast<XAttribute>().FirstOrDefault();
				bool additionalzones = true;
				if (xattr != null)
					bool.TryParse(xattr.Value, out additionalzones);
				this.AdditionalZones = additionalzones;
			}

			// The list is replaced rather than appended to, so XML without Page elements leaves
			// Pages empty, not null.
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
