/*
 * Job item that groups page indices by source file and writes them, together with a boolean flag,
 * as XML input, then reads them back. Each FileIndices entry becomes a Source element holding a
 * file reference and an optional SourcePages array. The AdditionalZones element is prepended last,
 * so it comes before the Pages block. CacheMetadata rejects entries without a file name before
 * execution, and Load rebuilds one FileIndices per Source element by querying the Page values
 * under that Source.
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
using System.IO;
using System.Drawing;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
	//--------------------------------------------------------------------------------
	/// <summary>
	/// Reserved for OmniPage CSDK internal usage.
	/// </summary>
	/// 
	[Designer(typeof(DynamicJobItemDesigner))]
	public class AdditionalZonesOnQualifiedPage : JobItem
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public AdditionalZonesOnQualifiedPage()
			: base()
		{
			clsid = "{ECDD2967-AF8A-4067-A27E-75026DFB80B1}";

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
		[Description("Edit input page indices.")]
		[DisplayName("Pages")]
		public List<FileIndices> Pages { get; set; }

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
		/// Validates that every input page source names a file.
		/// </summary>
		protected override void CacheMetadata(CodeActivityMetadata metadata)
		{
			base.CacheMetadata(metadata);

			// Null entries are ignored. At most one validation error is raised, at the first entry
			// whose File is null or empty, because the loop breaks there.
			if (Pages != null)
			{
				foreach (var p in Pages)
				{
					if (p == null) continue;
					if (string.IsNullOrEmpty(p.File))
					{
						metadata.AddValidationError("File name is required.");
						break;
					}

				}
			}
		}

		/// <summary>
		/// Provides the XML container that is needed to execute the job item.
		/// </summary>
		/// <returns>Returns the container</returns>
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public override XContainer InputXMLContainer(ref int? inputfileindex, ref int? outputfileindex, ref int? xmlfileindex)
		{
			XContainer containerbase = base.InputXMLContainer(ref inputfileindex, ref outputfileindex, ref xmlfileindex);
			if (Pages != null && Pages.Count != 0)
			{
				XElement xpagesnode = new XElement("Pages");
				foreach (var source in Pages)
				{
					if (source == null) continue;
					XElement xsourcenode = new XElement("Source");
					xsourcenode.Add(new XAttribute("type", "string"));
					// When the caller supplies an input file index, the Source value comes from
					// ParameterInputFile, which receives that index by reference, instead of from
					// source.File.
					if (inputfileindex.HasValue)
					{
						xsourcenode.Add(new XAttribute("value", ParameterInputFile(ref inputfileindex)));
					}
					else
                    {
						// Otherwise the file name has its environment variables expanded; for
						// example, %TEMP%\a.tif becomes the full temp path. A null or empty File
						// is written as an empty value.
						xsourcenode.Add(new XAttribute("value", System.Environment.ExpandEnvironmentVariables(string.IsNullOrEmpty(source.File) ? "" : source.File)));
					}

					// A source without page indices gets no SourcePages element, so its Source
					// element carries only the file reference.
					if (source.Pages != null && source.Pages.Count != 0)
                    {
						XElement xsourcepagesnode = new XElement("SourcePages");
						xsourcepagesnode.Add(new XAttribute("type", "array"));
						foreach (Index p in source.Pages)
						{
							// Null indices inside a source are skipped in the same way as null
							// sources.
							if (p == null) continue;
							XElement xptypenode = new XElement("Page");
							xptypenode.Add(new XAttribute("type", "integer"));
							xptypenode.Add(new XAttribute("value", p.ToString()));
							xsourcepagesnode.Add(xptypenode);

						}
						xsourcenode.Add(xsourcepagesnode);
					}
					
					xpagesnode.Add(xsourcenode);
				}
				containerbase.AddFirst(xpagesnode);

				//---verbose xml
				if (VerboseXMLInput)
				{
					// These are prepended in reverse so they read top-down inside Pages. The three
					// container-level comments that follow likewise end up above Pages in reading
					// order.
					xpagesnode.AddFirst(new XComment("e.g. -1 means the last page in the source."));
					xpagesnode.AddFirst(new XComment("If \"value\" is a negative integer then indexing starts from last page of the source."));
					xpagesnode.AddFirst(new XComment("\"value\" attribute of the \"Page\" tag can be any integer or any value from DormeTra.RendaVan.JobDesign.SPECIALINDEX enumeration"));
					xpagesnode.AddFirst(new XComment("\"SourcePages\" tag contains page indices in an array."));
					xpagesnode.AddFirst(new XComment("\"value\" attribute of the \"Source\" tag refers to the source file."));
					containerbase.AddFirst(new XComment("For details see DormeTra.RendaVan.Page.GetImage and DormeTra.RendaVan.Image.GetOrigin."));
					containerbase.AddFirst(new XComment("A page of interest is defined with its origin i.e its source file and its index in the source file."));
					containerbase.AddFirst(new XComment("Definition of the input pages."));
				}
			}

			XElement xadditionalzonesnode = new XElement("AdditionalZones");
			xadditionalzonesnode.Add(new XAttribute("type", "boolean"));
			xadditionalzonesnode.Add(new XAttribute("value", AdditionalZones.ToString()));
			// Prepended after Pages, so it lands ahead of both the Pages comments and the Pages
			// element.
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
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override List<XComment> Comments()
		{
			// Stays null unless verbose input is on.
			List<XComment> comments = null;

			if (VerboseXMLInput)
			{
				comments = base.Comments();
				comments.Add(new XComment(string.Format("\"{0}\" job item marks the required page(s) for searching additional zones.", this.GetType().Name)));
				comments.Add(new XComment("If the collection is empty then every pages will be included."));
			}

			return comments;
		}
		#endregion //XML Input

		#region XML Output

		/// <summary>
		/// Reserved for OmniPage CSDK internal usage.
		/// </summary>
		/// 
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Load(XElement node)
		{
			base.Load(node);

			//additional zones
			{
				XAttribute xattr = node.XPathEvaluate(@".//AdditionalZones/@value").Cast<XAttribute>().FirstOrDefault();
				bool additionalzones = true;
				if (xattr != null)
					bool.TryParse(xattr.Value, out additionalzones);
				this.AdditionalZones = additionalzones;
			}

			this.Pages = new List<FileIndices>();

			{
				// Each Source value yields one FileIndices. File receives the text exactly as it
				// was written, which may already be expanded or may have come from
				// ParameterInputFile.
				foreach (XAttribute xattr in node.XPathEvaluate(@".//Source/@value").Cast<XAttribute>())
				{
					FileIndices fi = new FileIndices()
					{
						File = xattr.Value
					};
					// xattr.Parent is the Source element, so this relative query collects only
					// that source's Page values. This keeps the pages of one file out of another
					// file's entry.
					foreach (XAttribute xattr2 in xattr.Parent.XPathEvaluate(@".//Page/@value").Cast<XAttribute>())
					{
						fi.Pages.Add(Index.Parse(xattr2.Value));
					}
					this.Pages.Add(fi);
				}
			}

		}
		#endregion //XML Output

		#endregion // XML
	}
}
