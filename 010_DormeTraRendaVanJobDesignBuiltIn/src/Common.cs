using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Linq;
using iP = DormeTra.RendaVan;
using iPJD = DormeTra.RendaVan.JobDesign;
using System.Drawing;
using System.Drawing.Design;
using System.Windows;
using System.Windows.Interop;
using System.Activities;
using System.Activities.XamlIntegration;
using System.Activities.Expressions;
using System.Activities.Presentation;
using System.Activities.Presentation.Hosting;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.PropertyEditing;
using System.Activities.Presentation.Converters;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using System.Xml.XPath;
using System.Activities.Core.Presentation;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
	/// <summary>
	/// This is a property-grid editor that opens a modal text editor for XML or C# script
	/// properties on workflow activities.
	/// </summary>
	internal class TextPropertyValueEditor : DialogPropertyValueEditor
	{
		private SynchronizationContext context;
		private PropertyEditorResources propertyeditorresources = new PropertyEditorResources();

		public TextPropertyValueEditor()
		{
			InlineEditorTemplate = propertyeditorresources["TextEditorTemplate"] as DataTemplate;
		}

		public override void ShowDialog(PropertyValue propertyValue, System.Windows.IInputElement commandSource)
		{
			// The dialog is posted to the UI context that is current when ShowDialog is called, so
			// it opens after the property grid's own command handling has returned.
			// SynchronizationContext.Current must not be null here.
			context = SynchronizationContext.Current;
			context.Post(new SendOrPostCallback((_) =>
			{
				var type = (TextTypeAttribute) null;

				var propertyvalue = (PropertyValue) _;
				var owner = (ModelItem) new ModelPropertyEntryToOwnerActivityConverter().Convert(propertyValue.ParentProperty, typeof (ModelItem), false, null);
				if(owner != null)
				{
					var editingcontext = owner.GetEditingContext();
					// Designs in read-only editing contexts are left unchanged and no dialog is
					// shown.
					if((editingcontext != null) && (editingcontext.Items.GetValue<ReadOnlyState>().IsReadOnly))
						return; // do not use read-only editing context
				}
				// The editor applies only to properties marked with TextTypeAttribute on the owner
				// activity's type. Without an owner or without the attribute, nothing happens.
				if(owner != null)
					type = (TextTypeAttribute) Attribute.GetCustomAttribute(owner.ItemType.GetProperty(propertyValue.ParentProperty.PropertyName), typeof (TextTypeAttribute));
				if(type == null)
					return;

				var text = (PersistText) null;
				var caption = (string) null;

				var _text = propertyValue.Value as string;
				if(!string.IsNullOrEmpty(_text))
					_text = (string) _text.Clone();

				// Only XML and CSharp are handled. For any other TextType, text and caption stay
				// null when TextView is constructed.
				switch(type.TextType)
				{
					case TextType.XML:
						{
							text = new XMLPersistText(_text, true);
							text.Editor = DormeTra.RendaVan.JobDesign.BuiltIn.Properties.Settings.Default.XMLEditor;
							caption = "XML Script";
							break;
						}
					case TextType.CSharp:
						{
							text = new CSharpPersistText(_text, true);
							text.Editor = DormeTra.RendaVan.JobDesign.BuiltIn.Properties.Settings.Default.CSEditor;
							caption = "C# Script";
							break;
						}
				}

				var view = new TextView(text) { Text = caption };
				if(view.ShowDialog() != DialogResult.OK)
					return;

				// The property is written only when the dialog returns OK, so a cancel leaves the
				// value unchanged.
				propertyValue.Value = view.PersistText.Text;
			}), propertyValue);
		}
	}

	/// <summary>
	/// This marks an activity property with the kind of script text it holds, which decides the
	/// editor and caption in TextPropertyValueEditor.
	/// </summary>
	internal class TextTypeAttribute : Attribute
	{
		public TextTypeAttribute(TextType type)
		{
			TextType = type;
		}

		public TextType TextType { get; set; }
	}

	[DisplayName("Rectangle")]
	public class ZoneRectangle : ICloneable
	{
		/// <summary>
		/// The user-defined name of the rectangle. This property is informational.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// The rectangle location and size. Together with the page index, unit type, and page image
		/// coordinates, this property defines a processing rectangle.
		/// </summary>
		public Rectangle Rectangle { get; set; }

		/// <summary>
		/// The index of the page on which the rectangle lies, see also if coordinates are related to the
		/// entire page or the bitonal image of the page.
		/// </summary>
		public Index Page { get; set; }

		/// <summary>
		/// The unit type of the rectangle, that is, if coordinates are defined in pixels or inches. Generally,
		/// the unit type relates to the page image coordinates field.
		/// </summary>
		public UNITTYPE Unit { get; set; }

		/// <summary>
		/// The page image coordinates field determines if the rectangle coordinates and page index are
		/// zertained to the image that is scanned or to the bitonal image of the page. If not explicitly
		/// specified, this field is preset to II_BW.
		/// This is for example important before preprocessing - whereas there is a main and a bitonal
		/// image before preprocessing, the bitonal image will be removed after preprocessing.
		/// In this case, the page image coordinates field value has to be set to II_CURRENT.
		/// </summary>
		public IMAGEINDEX Coordinates { get; set; }

		public ZoneRectangle()
		{
			// The default coordinate space is the bitonal image, and Page starts as a fresh Index
			// so that Store never meets a null Page.
			Coordinates = IMAGEINDEX.II_BW;
			Page = new Index();
		}

		/// <summary>
		/// Page is cloned into a separate Index, so changing the clone's page does not affect this
		/// instance. Rectangle and the enums are value types and are copied directly.
		/// </summary>
		virtual public object Clone()
		{
			var clone = new ZoneRectangle();

			if(!string.IsNullOrEmpty(Name))
				clone.Name = (string) Name.Clone();
			clone.Rectangle = Rectangle;
			if(Page != null)
				clone.Page = (Index) Page.Clone();
			clone.Unit = Unit;
			clone.Coordinates = Coordinates;

			return clone;
		}

		public override string ToString()
		{
			if(!string.IsNullOrEmpty(Name))
				return Name;

			// Outside developer mode an unnamed rectangle shows a prompt in place of the type
			// name.
			if(!Personalization.DeveloperMode)
				return "Enter a name!";

			return GetType().Name;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		virtual internal void LoadPage(XElement node)
		{
			// LoadPage throws when no Page value exists anywhere under the node.
			var pagenode = ((System.Collections.IEnumerable) ((XNode) node).XPathEvaluate(".//Page/@value")).Cast<XAttribute>().FirstOrDefault();
			if(pagenode == null)
				throw new Exception("Missing attribute: Page/@value");

			Page = Index.Parse(pagenode.Value);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		virtual internal void Load(XElement node)
		{
			var _rect = default(Rectangle);

			var attr = node.Attribute("left");
			if(attr == null)
				throw new Exception("Missing attribute: left");
			_rect.X = int.Parse(attr.Value);

			attr = node.Attribute("top");
			if(attr == null)
				throw new Exception("Missing attribute: top");
			_rect.Y = int.Parse(attr.Value);

			attr = node.Attribute("right");
			if(attr == null)
				throw new Exception("Missing attribute: right");
			// The XML stores right and bottom edges, while Rectangle keeps a width and height. For
			// example left=10 and right=110 give Width=100. Store writes Rectangle.Right and
			// Bottom back out, so a save followed by a load reproduces the same rectangle.
			_rect.Width = int.Parse(attr.Value) - _rect.X;

			attr = node.Attribute("bottom");
			if(attr == null)
				throw new Exception("Missing attribute: bottom");
			_rect.Height = int.Parse(attr.Value) - _rect.Y;

			Rectangle = _rect;

			// Name is optional. The XPath searches all descendants and takes the first match, so a
			// Name nested deeper in the zone would also be picked up.
			attr = ((System.Collections.IEnumerable) ((XNode) node).XPathEvaluate(".//Name/@value")).Cast<XAttribute>().FirstOrDefault();
			Name = (attr != null) ? attr.Value : null;

			// LoadPage is virtual, so the qualified subclass can read Page from SourcePage under
			// Source instead of from a Page element.
			LoadPage(node);

			attr = ((System.Collections.IEnumerable) ((XNode) node).XPathEvaluate(".//UnitType/@value")).Cast<XAttribute>().FirstOrDefault();
			if(attr == null)
				throw new Exception("Missing attribute: UnitType/@value");

			var value = 0;
			// The value may be numeric or an enum member name. Store writes Unit.ToString(), which
			// gives the name for defined values. A numeric value has to be a defined member, or
			// loading fails. A name that does not parse makes Enum.Parse throw.
			if(int.TryParse(attr.Value, out value)) {
				if(!Enum.IsDefined(typeof (UNITTYPE), value))
					throw new Exception("Invalid UNITTYPE value");
				Unit = (UNITTYPE) Enum.ToObject(typeof (UNITTYPE), value);
			}
			else
				Unit = (UNITTYPE) Enum.Parse(typeof (UNITTYPE), attr.Value);

			attr = ((System.Collections.IEnumerable) ((XNode) node).XPathEvaluate(".//PageCoordinates/@value")).Cast<XAttribute>().FirstOrDefault();
			if(attr == null)
				throw new Exception("Missing attribute: PageCoordinates/@value");

			// The same numeric-or-name rule applies here, for IMAGEINDEX.
			value = 0;
			if(int.TryParse(attr.Value, out value)) {
				if(!Enum.IsDefined(typeof (IMAGEINDEX), value))
					throw new Exception("Invalid IMAGEINDEX value");
				Coordinates = (IMAGEINDEX) Enum.ToObject(typeof (IMAGEINDEX), value);
			}
			else
				Coordinates = (IMAGEINDEX) Enum.Parse(typeof (IMAGEINDEX), attr.Value);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		virtual internal XElement StorePage(ref int? inputfileindex)
		{
			var nodepage = new XElement("Page");
			nodepage.Add(new XAttribute("type", "integer"));
			nodepage.Add(new XAttribute("value", Page.ToString()));

			return nodepage;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		virtual internal XElement Store(ref int? inputfileindex)
		{
			var node = new XElement("Zone");

			node.Add(new XAttribute("left", Rectangle.Left));
			node.Add(new XAttribute("top", Rectangle.Top));
			node.Add(new XAttribute("right", Rectangle.Right));
			node.Add(new XAttribute("bottom", Rectangle.Bottom));

			// The Name element is left out when the name is empty, and Load then reads the name
			// back as null rather than empty.
			if(!string.IsNullOrEmpty(Name)) {
				var name = new XElement("Name");
				name.Add(new XAttribute("type", "string"));
				name.Add(new XAttribute("value", Name));
				node.Add(name);
			}

			// StorePage may return null in an override, so the element is added only when one is
			// produced. It comes before UnitType so that the subclass's Source element keeps the
			// same position.
			var page = StorePage(ref inputfileindex);
			if(page != null)
				node.Add(page);

			var unit = new XElement("UnitType");
			unit.Add(new XAttribute("type", "integer"));
			unit.Add(new XAttribute("value", Unit.ToString()));
			node.Add(unit);

			var coordinates = new XElement("PageCoordinates");
			coordinates.Add(new XAttribute("type", "integer"));
			coordinates.Add(new XAttribute("value", Coordinates.ToString()));
			node.Add(coordinates);

			return node;
		}
	}

	public class QualifiedZoneRectangle : ZoneRectangle
	{
		/// <summary>
		/// The source for all rectangle coordinates. Sometimes this is not the default table image. If the
		/// source is empty the default table image is used.
		/// </summary>
		[Editor(typeof (System.Windows.Forms.Design.FileNameEditor), typeof (UITypeEditor))]
		public string Source { get; set; }

		/// <summary>
		/// This repeats the base copy rather than calling base.Clone, because the base method
		/// builds a ZoneRectangle and not this subtype.
		/// </summary>
		override public object Clone()
		{
			var clone = new QualifiedZoneRectangle();

			if(!string.IsNullOrEmpty(Name))
				clone.Name = (string) Name.Clone();
			clone.Rectangle = Rectangle;
			if(Page != null)
				clone.Page = (Index) Page.Clone();
			clone.Unit = Unit;
			clone.Coordinates = Coordinates;
			if(!string.IsNullOrEmpty(Source))
				clone.Source = (string) Source.Clone();

			return clone;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		override internal void LoadPage(XElement node)
		{
			var srcnode = ((System.Collections.IEnumerable) ((XNode) node).XPathEvaluate(".//Source/@value")).Cast<XAttribute>().FirstOrDefault();
			// Only the first Source attribute anywhere below this node is read. SourcePage is then
			// looked up under that attribute's own Source element, so a SourcePage that sits
			// elsewhere in the zone is not used. Without a Source, Page is reset to a new Index
			// and any plain Page element is ignored.
			if(srcnode != null) {
				Source = srcnode.Value;
				
				var pagenode = ((System.Collections.IEnumerable) ((XNode) srcnode.Parent).XPathEvaluate(".//SourcePage/@value")).Cast<XAttribute>().FirstOrDefault();
				if(pagenode == null)
					throw new Exception("Missing attribute: SourcePage/@value");

				Page = Index.Parse(pagenode.Value);
			}
			else {
				Source = null;
				Page = new Index();
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		override internal XElement StorePage(ref int? inputfileindex)
		{
			var nodesrc = new XElement("Source");
			nodesrc.Add(new XAttribute("type", "string"));
			// When an input file index is supplied, the stored source comes from
			// JobItem.ParameterInputFile, which takes the index by ref and may advance it for the
			// next zone. Otherwise Source is written with environment variables expanded, so the
			// saved job holds the resolved path and not the variable form.
			if(inputfileindex.HasValue)
				nodesrc.Add(new XAttribute("value", JobItem.ParameterInputFile(ref inputfileindex)));
			else
				nodesrc.Add(new XAttribute("value", (!string.IsNullOrEmpty(Source)) ? Environment.ExpandEnvironmentVariables(Source) : ""));

			var nodepage = new XElement("SourcePage");
			nodepage.Add(new XAttribute("type", "integer"));
			nodepage.Add(new XAttribute("value", Page.ToString()));
			// SourcePage is nested inside Source, which matches the way LoadPage searches for it
			// under the Source element.
			nodesrc.Add(nodepage);

			return nodesrc;
		}
	}

	[DisplayName("Zone")]
	public class IndexedZone : ICloneable
	{
		/// <summary>
		/// The index of the page on which the zone is defined (the page on that it lies).
		/// </summary>
		public Index Page { get; set; }

		/// <summary>
		/// The index of the zone on the page.
		/// </summary>
		public Index Index { get; set; }

		/// <summary>
		/// The page image coordinates field determines if the zone comes from the image that is scanned or
		/// from the bitonal image of the page. If not explicitly specified, this field is preset to
		/// II_BW. This is for example important before preprocessing - whereas there is a main
		/// and a bitonal image before preprocessing, the bitonal image will be removed after preprocessing.
		/// </summary>
		public IMAGEINDEX Coordinates { get; set; }

		/// <summary>
		/// The unit type of the index of a zone, that is, if coordinates are defined in pixels or inches.
		/// </summary>
		public UNITTYPE Unit { get; set; }

		public IndexedZone()
		{
			Coordinates = IMAGEINDEX.II_BW;
			Page = new Index();
			this.Index = new Index();
		}

		virtual public object Clone()
		{
			var clone = new IndexedZone();

			if(Page != null)
				clone.Page = (Index) Page.Clone();
			if(this.Index != null)
				clone.Index = (Index) this.Index.Clone();
			clone.Coordinates = Coordinates;
			clone.Unit = Unit;

			return clone;
		}

		public override string ToString()
		{
			if(!Personalization.DeveloperMode)
				return "Zone";

			return GetType().Name;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		virtual internal void LoadPage(XElement node)
		{
			var pagenode = ((System.Collections.IEnumerable) ((XNode) node).XPathEvaluate(".//Page/@value")).Cast<XAttribute>().FirstOrDefault();
			if(pagenode == null)
				throw new Exception("Missing attribute: Page/@value");

			Page = Index.Parse(pagenode.Value);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		virtual internal void Load(XElement node)
		{
			// Page is loaded first, through the virtual LoadPage, so the qualified subclass can
			// take it from Source/SourcePage instead.
			LoadPage(node);

			// Index is required, and a missing Index attribute throws.
			var attr = ((System.Collections.IEnumerable) ((XNode) node).XPathEvaluate(".//Index/@value")).Cast<XAttribute>().FirstOrDefault();
			if(attr == null)
				throw new Exception("Missing attribute: Index/@value");
			this.Index = Index.Parse(attr.Value);

			attr = ((System.Collections.IEnumerable) ((XNode) node).XPathEvaluate(".//UnitType/@value")).Cast<XAttribute>().FirstOrDefault();
			if(attr == null)
				throw new Exception("Missing attribute: UnitType/@value");

			var value = 0;
			if(int.TryParse(attr.Value, out value)) {
				if(!Enum.IsDefined(typeof (UNITTYPE), value))
					throw new Exception("Invalid UNITTYPE value");
				Unit = (UNITTYPE) Enum.ToObject(typeof (UNITTYPE), value);
			}
			else
				Unit = (UNITTYPE) Enum.Parse(typeof (UNITTYPE), attr.Value);

			attr = ((System.Collections.IEnumerable) ((XNode) node).XPathEvaluate(".//PageCoordinates/@value")).Cast<XAttribute>().FirstOrDefault();
			if(attr == null)
				throw new Exception("Missing attribute: PageCoordinates/@value");

			value = 0;
			if(int.TryParse(attr.Value, out value)) {
				if(!Enum.IsDefined(typeof (IMAGEINDEX), value))
					throw new Exception("Invalid IMAGEINDEX value");
				Coordinates = (IMAGEINDEX) Enum.ToObject(typeof (IMAGEINDEX), value);
			}
			else
				Coordinates = (IMAGEINDEX) Enum.Parse(typeof (IMAGEINDEX), attr.Value);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		virtual internal XElement StorePage(ref int? inputfileindex)
		{
			var nodepage = new XElement("Page");
			nodepage.Add(new XAttribute("type", "integer"));
			nodepage.Add(new XAttribute("value", Page.ToString()));

			return nodepage;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		virtual internal XElement Store(ref int? inputfileindex)
		{
			var node = new XElement("Zone");

			// The page element comes first, followed by the required Index, UnitType and
			// PageCoordinates elements.
			var page = StorePage(ref inputfileindex);
			if(page != null)
				node.Add(page);

			var index = new XElement("Index");
			index.Add(new XAttribute("type", "integer"));
			index.Add(new XAttribute("value", this.Index.ToString()));
			node.Add(index);

			var unit = new XElement("UnitType");
			unit.Add(new XAttribute("type", "integer"));
			unit.Add(new XAttribute("value", Unit.ToString()));
			node.Add(unit);

			var coordinates = new XElement("PageCoordinates");
			coordinates.Add(new XAttribute("type", "integer"));
			coordinates.Add(new XAttribute("value", Coordinates.ToString()));
			node.Add(coordinates);

			return node;
		}
	}

	public class QualifiedIndexedZone : IndexedZone
	{
		/// <summary>
		/// The source for all rectangle coordinates. Sometimes this is not the default table image. If the
		/// source is empty the default table image is used.
		/// </summary>
		[Editor(typeof (System.Windows.Forms.Design.FileNameEditor), typeof (UITypeEditor))]
		public string Source { get; set; }

		/// <summary>
		/// Source is copied only when it is non-empty, so an empty Source becomes null in the
		/// clone.
		/// </summary>
		override public object Clone()
		{
			var clone = new QualifiedIndexedZone();

			if(Page != null)
				clone.Page = (Index) Page.Clone();
			if(this.Index != null)
				clone.Index = (Index) this.Index.Clone();
			clone.Coordinates = Coordinates;
			clone.Unit = Unit;
			if(!string.IsNullOrEmpty(Source))
				clone.Source = (string) Source.Clone();

			return clone;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		override internal void LoadPage(XElement node)
		{
			var srcnode = ((System.Collections.IEnumerable) ((XNode) node).XPathEvaluate(".//Source/@value")).Cast<XAttribute>().FirstOrDefault();
			// This is the same lookup as QualifiedZoneRectangle.LoadPage. SourcePage is searched
			// under the found Source element, and a missing Source clears Source and resets Page
			// to a new Index.
			if(srcnode != null) {
				Source = srcnode.Value;
			
				var pagenode = ((System.Collections.IEnumerable) ((XNode) srcnode.Parent).XPathEvaluate(".//SourcePage/@value")).Cast<XAttribute>().FirstOrDefault();
				if(pagenode == null)
					throw new Exception("Missing attribute: SourcePage/@value");

				Page = Index.Parse(pagenode.Value);
			}
			else {
				Source = null;
				Page = new Index();
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		override internal XElement StorePage(ref int? inputfileindex)
		{
			var nodesrc = new XElement("Source");
			nodesrc.Add(new XAttribute("type", "string"));
			// The inputfileindex is passed by ref through Store into this method, so every zone
			// stored in one pass shares the same counter.
			if(inputfileindex.HasValue)
				nodesrc.Add(new XAttribute("value", JobItem.ParameterInputFile(ref inputfileindex)));
			else
				nodesrc.Add(new XAttribute("value", (!string.IsNullOrEmpty(Source)) ? Environment.ExpandEnvironmentVariables(Source) : ""));

			var nodepage = new XElement("SourcePage");
			nodepage.Add(new XAttribute("type", "integer"));
			nodepage.Add(new XAttribute("value", Page.ToString()));
			nodesrc.Add(nodepage);

			return nodesrc;
		}
	}

	[DisplayName("Zone")]
	public class NamedZone : ICloneable
	{
		/// <summary>
		/// The user-defined name of the zone. This property is informational.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// The index of the page on which the zone is defined (the page on that it lies).
		/// </summary>
		public Index Page { get; set; }

		/// <summary>
		/// The page image coordinates field determines if the zone comes from the image that is scanned or
		/// from the bitonal image of the page. If not explicitly specified, this field is preset to
		/// II_BW. This is for example important before preprocessing - whereas there is a main
		/// and a bitonal image before preprocessing, the bitonal image will be removed after preprocessing.
		/// </summary>
		public IMAGEINDEX Coordinates { get; set; }

		/// <summary>
		/// The unit type of the index of a zone, that is, if coordinates are defined in pixels or inches.
		/// </summary>
		public UNITTYPE Unit { get; set; }

		public NamedZone()
		{
			Coordinates = IMAGEINDEX.II_BW;
			Page = new Index();
		}

		virtual public object Clone()
		{
			var clone = new NamedZone();

			if(!string.IsNullOrEmpty(Name))
				clone.Name = (string) Name.Clone();
			if(Page != null)
				clone.Page = (Index) Page.Clone();
			clone.Coordinates = Coordinates;
			clone.Unit = Unit;

			return clone;
		}

		public override string ToString()
		{
			if(!string.IsNullOrEmpty(Name))
				return Name;

			if(!Personalization.DeveloperMode)
				return "Enter a name!";

			return GetType().Name;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		virtual internal void LoadPage(XElement node)
		{
			var pagenode = ((System.Collections.IEnumerable) ((XNode) node).XPathEvaluate(".//Page/@value")).Cast<XAttribute>().FirstOrDefault();
			if(pagenode == null)
				throw new Exception("Missing attribute: Page/@value");

			Page = Index.Parse(pagenode.Value);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		virtual internal void Load(XElement node)
		{
			var attr = ((System.Collections.IEnumerable) ((XNode) node).XPathEvaluate(".//Name/@value")).Cast<XAttribute>().FirstOrDefault();
			// Name is optional when loading. A missing Name element leaves Name null.
			Name = (attr != null) ? attr.Value : null;

			LoadPage(node);

			attr = ((System.Collections.IEnumerable) ((XNode) node).XPathEvaluate(".//UnitType/@value")).Cast<XAttribute>().FirstOrDefault();
			if(attr == null)
				throw new Exception("Missing attribute: UnitType/@value");

			var value = 0;
			if(int.TryParse(attr.Value, out value)) {
				if(!Enum.IsDefined(typeof (UNITTYPE), value))
					throw new Exception("Invalid UNITTYPE value");
				Unit = (UNITTYPE) Enum.ToObject(typeof (UNITTYPE), value);
			}
			else
				Unit = (UNITTYPE) Enum.Parse(typeof (UNITTYPE), attr.Value);

			attr = ((System.Collections.IEnumerable) ((XNode) node).XPathEvaluate(".//PageCoordinates/@value")).Cast<XAttribute>().FirstOrDefault();
			if(attr == null)
				throw new Exception("Missing attribute: PageCoordinates/@value");

			value = 0;
			if(int.TryParse(attr.Value, out value)) {
				if(!Enum.IsDefined(typeof (IMAGEINDEX), value))
					throw new Exception("Invalid IMAGEINDEX value");
				Coordinates = (IMAGEINDEX) Enum.ToObject(typeof (IMAGEINDEX), value);
			}
			else
				Coordinates = (IMAGEINDEX) Enum.Parse(typeof (IMAGEINDEX), attr.Value);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		virtual internal XElement StorePage(ref int? inputfileindex)
		{
			var nodepage = new XElement("Page");
			nodepage.Add(new XAttribute("type", "integer"));
			nodepage.Add(new XAttribute("value", Page.ToString()));

			return nodepage;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		virtual internal XElement Store(ref int? inputfileindex)
		{
			var node = new XElement("Zone");

			var name = new XElement("Name");
			name.Add(new XAttribute("type", "string"));
			// Unlike ZoneRectangle, a NamedZone always writes a Name element and uses an empty
			// value when there is no name. On load this comes back as an empty string, not null.
			name.Add(new XAttribute("value", !string.IsNullOrEmpty(Name) ? Name : ""));
			node.Add(name);

			var page = StorePage(ref inputfileindex);
			if(page != null)
				node.Add(page);

			var unit = new XElement("UnitType");
			unit.Add(new XAttribute("type", "integer"));
			unit.Add(new XAttribute("value", Unit.ToString()));
			node.Add(unit);

			var coordinates = new XElement("PageCoordinates");
			coordinates.Add(new XAttribute("type", "integer"));
			coordinates.Add(new XAttribute("value", Coordinates.ToString()));
			node.Add(coordinates);

			return node;
		}
	}
}
