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
	/// <summary>
	/// Reserved for OmniPage CSDK internal usage.
	/// </summary>
	/// 
	public class DocumentProperties : JobItem
	{

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public DocumentProperties()
			: base()
		{
			clsid = "{98E23EDF-BB0E-4EBA-8F24-E849049EE857}";

			XMLOutputRequired = false;

			// Empty strings rather than null keep every property writable as an XAttribute value,
			// which would throw on null.
			TitleProperty = "";
			SubjectProperty = "";
			AuthorProperty = "";
			ManagerProperty = "";
			CompanyProperty = "";
			CategoryProperty = "";
			KeywordsProperty = "";
			CommentsProperty = "";
		}

		#endregion //Constructors

		#region Arguments

		/// <summary>
		/// Gets or sets the title property of the document.
		/// </summary>
		[Category("Properties")]
		[Description("Set the title property of the document.")]
		[DisplayName("Title")]
		public string TitleProperty { get; set; }

		/// <summary>
		/// Gets or sets the subject property of the document.
		/// </summary>
		[Category("Properties")]
		[Description("Set the subject property of the document.")]
		[DisplayName("Subject")]
		public string SubjectProperty { get; set; }

		/// <summary>
		/// Gets or sets the author property of the document.
		/// </summary>
		[Category("Properties")]
		[Description("Set the author property of the document.")]
		[DisplayName("Author")]
		public string AuthorProperty { get; set; }

		/// <summary>
		/// Gets or sets the manager property of the document.
		/// </summary>
		[Category("Properties")]
		[Description("Set the manager property of the document.")]
		[DisplayName("Manager")]
		public string ManagerProperty { get; set; }

		/// <summary>
		/// Gets or sets the company property of the document.
		/// </summary>
		[Category("Properties")]
		[Description("Set the company property of the document.")]
		[DisplayName("Company")]
		public string CompanyProperty { get; set; }

		/// <summary>
		/// Gets or sets the category property of the document.
		/// </summary>
		[Category("Properties")]
		[Description("Set the category property of the document.")]
		[DisplayName("Category")]
		public string CategoryProperty { get; set; }

		/// <summary>
		/// Gets or sets the keywords property of the document.
		/// </summary>
		[Category("Properties")]
		[Description("Set the keywords property of the document.")]
		[DisplayName("Keywords")]
		public string KeywordsProperty { get; set; }

		/// <summary>
		/// Gets or sets the comments property of the document.
		/// </summary>
		[Category("Properties")]
		[Description("Set the comments property of the document.")]
		[DisplayName("Comments")]
		public string CommentsProperty { get; set; }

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
			//comments
			{
				//Comments
				XElement xNode = new XElement("Comments");
				xNode.Add(new XAttribute("type", "string"));
				// A property set to null at design time would make this XAttribute constructor
				// throw.
				xNode.Add(new XAttribute("value", CommentsProperty));
				// Each block inserts at the front, so blocks run in reverse of the wanted order;
				// Title, added last, ends up first and Comments last.
				containerbase.AddFirst(xNode);
				//verbose xml
				if (VerboseXMLInput)
				{
					// The leading escaped quote is part of the emitted comment text in all eight
					// blocks.
					containerbase.AddFirst(new XComment("\"Set the comments property of the document."));
				}
			}
			//keywords
			{
				//Keywords
				XElement xNode = new XElement("Keywords");
				xNode.Add(new XAttribute("type", "string"));
				xNode.Add(new XAttribute("value", KeywordsProperty));
				containerbase.AddFirst(xNode);
				//verbose xml
				if (VerboseXMLInput)
				{
					containerbase.AddFirst(new XComment("\"Set the keywords property of the document."));
				}
			}
			//category
			{
				//Category
				XElement xNode = new XElement("Category");
				xNode.Add(new XAttribute("type", "string"));
				xNode.Add(new XAttribute("value", CategoryProperty));
				containerbase.AddFirst(xNode);
				//verbose xml
				if (VerboseXMLInput)
				{
					containerbase.AddFirst(new XComment("\"Set the category property of the document."));
				}
			}

			//company
			{
				//Company
				XElement xNode = new XElement("Company");
				xNode.Add(new XAttribute("type", "string"));
				xNode.Add(new XAttribute("value", CompanyProperty));
				containerbase.AddFirst(xNode);
				//verbose xml
				if (VerboseXMLInput)
				{
					containerbase.AddFirst(new XComment("\"Set the company property of the document."));
				}
			}

			//manager
			{
				//Manager
				XElement xNode = new XElement("Manager");
				xNode.Add(new XAttribute("type", "string"));
				xNode.Add(new XAttribute("value", ManagerProperty));
				containerbase.AddFirst(xNode);
				//verbose xml
				if (VerboseXMLInput)
				{
					containerbase.AddFirst(new XComment("\"Set the manager property of the document."));
				}
			}

			//author
			{
				//Author
				XElement xNode = new XElement("Author");
				xNode.Add(new XAttribute("type", "string"));
				xNode.Add(new XAttribute("value", AuthorProperty));
				containerbase.AddFirst(xNode);
				//verbose xml
				if (VerboseXMLInput)
				{
					containerbase.AddFirst(new XComment("\"Set the author property of the document."));
				}
			}

			//subject
			{
				//Subject
				XElement xNode = new XElement("Subject");
				xNode.Add(new XAttribute("type", "string"));
				xNode.Add(new XAttribute("value", SubjectProperty));
				containerbase.AddFirst(xNode);
				//verbose xml
				if (VerboseXMLInput)
				{
					containerbase.AddFirst(new XComment("\"Set the subject property of the document."));
				}
			}

			//title
			{
				//Title
				XElement xNode = new XElement("Title");
				xNode.Add(new XAttribute("type", "string"));
				xNode.Add(new XAttribute("value", TitleProperty));
				// Title is processed last so it becomes the first element of the container.
				containerbase.AddFirst(xNode);
				//verbose xml
				if (VerboseXMLInput)
				{
					containerbase.AddFirst(new XComment("\"Set the title property of the document."));
				}
			}




			// All eight properties are always written, even when empty, so loading back restores
			// empty values.
			return containerbase;
		}

		/// <summary>
		/// Reserved for OmniPage CSDK internal usage.
		/// </summary>
		/// 
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public override List<XComment> Comments()
		{
			List<XComment> comments = null;

			if (VerboseXMLInput)
			{
				comments = base.Comments();
				comments.Add(new XComment(string.Format("\"{0}\" job item sets the properties of the document.", this.GetType().Name)));
				// No placeholder and no argument, so string.Format returns the text unchanged.
				comments.Add(new XComment(string.Format("If the document doesn't exist, it will create a new one.")));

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

			//title
			{
				// A missing attribute leaves the current value, which after construction is an
				// empty string.
				XAttribute xattr = node.XPathEvaluate(@".//Title/@value").Cast<XAttribute>().FirstOrDefault();
				if (xattr != null)
					this.TitleProperty = xattr.Value;
			}

			//subject
			{
				XAttribute xattr = node.XPathEvaluate(@".//Subject/@value").Cast<XAttribute>().FirstOrDefault();
				if (xattr != null)
					this.SubjectProperty = xattr.Value;
			}

			//author
			{
				XAttribute xattr = node.XPathEvaluate(@".//Author/@value").Cast<XAttribute>().FirstOrDefault();
				if (xattr != null)
					this.AuthorProperty = xattr.Value;
			}

			//manager
			{
				XAttribute xattr = node.XPathEvaluate(@".//Manager/@value").Cast<XAttribute>().FirstOrDefault();
				if (xattr != null)
					this.ManagerProperty = xattr.Value;
			}

			//company
			{
				XAttribute xattr = node.XPathEvaluate(@".//Company/@value").Cast<XAttribute>().FirstOrDefault();
				if (xattr != null)
					this.CompanyProperty = xattr.Value;
			}

			//category
			{
				XAttribute xattr = node.XPathEvaluate(@".//Category/@value").Cast<XAttribute>().FirstOrDefault();
				if (xattr != null)
					this.CategoryProperty = xattr.Value;
			}

			//keywords
			{
				XAttribute xattr = node.XPathEvaluate(@".//Keywords/@value").Cast<XAttribute>().FirstOrDefault();
				if (xattr != null)
					this.KeywordsProperty = xattr.Value;
			}

			//comments
			{
				// The XPath searches all descendants, so a Comments tag anywhere below the node is
				// matched, not only a direct child.
				XAttribute xattr = node.XPathEvaluate(@".//Comments/@value").Cast<XAttribute>().FirstOrDefault();
				if (xattr != null)
					this.CommentsProperty = xattr.Value;
			}
		}
		#endregion //XML Output

		#endregion // XML
	}
}
