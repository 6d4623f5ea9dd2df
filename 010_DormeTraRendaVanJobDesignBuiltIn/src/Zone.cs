/*
 * Holds one zone of a job: its rectangle, zone type, filling method, recognition module, page,
 * coordinate basis, unit and bar settings, and moves it to and from an XML element. Load reads a
 * Zone element with the layout Store writes. Enum values are written by name and read either by
 * name or by number. The page part goes through the virtual LoadPage and StorePage, which
 * subclasses override to use a different page element. Clone is virtual for the same reason, so
 * each subclass builds its own type.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Xml.Linq;
using System.Xml.XPath;

namespace DormeTra.RendaVan.JobDesign.BuiltIn {
    public class Zone : ICloneable {
        public string Name {
            get;
            set;
        }

        public Rectangle Rectangle {
            get;
            set;
        }

        public ZONETYPE Type {
            get;
            set;
        }

        public FILLINGMETHOD Method {
            get;
            set;
        }

        public RECOGNITIONMODULE Module {
            get;
            set;
        }

        /// <summary>
        /// Store and StorePage call Page.ToString(), so Page should hold an Index whenever the zone
        /// is stored.
        /// </summary>
        public Index Page {
            get;
            set;
        }

        public DormeTra.RendaVan.IMAGEINDEX Coordinates {
            get;
            set;
        }

        public UNITTYPE Unit {
            get;
            set;
        }

        /// <summary>
        /// Store writes BarTypes and BarBinaryMode only when this list has entries, and Load then
        /// requires BarBinaryMode.
        /// </summary>
        [DisplayName("Bar Types")]
        public ClonableList<DormeTra.RendaVan.BAR_TYPE> BarTypes {
            get;
            set;
        }

        [DisplayName("Bar Binary Mode")]
        public bool BarBinaryMode {
            get;
            set;
        }

        /// <summary>
        /// Starts with current-image coordinates, an empty Index and an empty bar-type list; the
        /// other enum properties keep their default values.
        /// </summary>
        public Zone() {
            this.Coordinates = DormeTra.RendaVan.IMAGEINDEX.II_CURRENT;
            this.Page = new Index();
            BarTypes = new ClonableList<DormeTra.RendaVan.BAR_TYPE>();
        }

        #region ICloneable Members

        /// <summary>
        /// Creates a plain Zone, so a subclass must override this to keep its type and extra
        /// fields. Rectangle and the enums are values and copy by assignment, while BarTypes gets a
        /// new list.
        /// </summary>
        public virtual object Clone() {
            Zone z = new Zone();
            if(!string.IsNullOrEmpty(Name)) {
                z.Name = (string)Name.Clone();
            }
            z.Rectangle = Rectangle;
            z.Type = Type;
            z.Method = Method;
            z.Module = Module;
            if(Page != null) {
                z.Page = (Index)Page.Clone();
            }
            z.Coordinates = Coordinates;
            z.Unit = Unit;
            if(BarTypes != null) {
                z.BarTypes = new ClonableList<BAR_TYPE>(BarTypes);
            }
            z.BarBinaryMode = BarBinaryMode;
            return z;
        }

        #endregion ICloneable Members

        /// <summary>
        /// When Name is empty, falls back to a prompt for normal users, or to the runtime type name
        /// in developer mode, e.g. "QualifiedZone".
        /// </summary>
        public override string ToString() {
            string s = Name;
            return !string.IsNullOrEmpty(s) ? s :
                !Personalization.DeveloperMode ? "Enter a name!" :
                this.GetType().Name;
        }

        #region Load and Store

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual void LoadPage(XElement node)
        {
            XAttribute a = (from XAttribute e in node.XPathEvaluate(".//Page/@value") select e).FirstOrDefault();
            if(a == null) {
                throw new Exception("Missing attribute: Page/@value");
            }
            Page = Index.Parse(a.Value);
        }

        /// <summary>
        /// Reads every field from node and throws on any missing required attribute or unknown enum
        /// value. Properties are assigned as they are read, so a failure partway leaves the earlier
        /// ones already changed.
        /// </summary>
        public virtual void Load(XElement node) {
            int v;
            XAttribute a = node.Attribute("value");
            if(a == null) {
                throw new Exception("Missing attribute: value");
            }
            // Numeric values are checked with Enum.IsDefined because a cast would accept any
            // integer. Names go to Enum.Parse, which throws on an unknown name. Store writes
            // names, so both forms load.
            if(int.TryParse(a.Value, out v)) {
                if(!Enum.IsDefined(typeof(ZONETYPE), v)) {
                    throw new Exception("Invalid ZONETYPE value");
                }
                Type = (ZONETYPE)Enum.ToObject(typeof(ZONETYPE), v);
            }
            else {
                Type = (ZONETYPE)Enum.Parse(typeof(ZONETYPE), a.Value);
            }

            // The XML holds edges, while Rectangle holds origin and size: left 10 and right 110
            // give Width 100, and Store's Rectangle.Right gives 110 again. Non-numeric edges make
            // int.Parse throw.
            Rectangle r = new Rectangle();
            a = node.Attribute("left");
            if(a == null) {
                throw new Exception("Missing attribute: left");
            }
            r.X = int.Parse(a.Value);
            a = node.Attribute("top");
            if(a == null) {
                throw new Exception("Missing attribute: top");
            }
            r.Y = int.Parse(a.Value);
            a = node.Attribute("right");
            if(a == null) {
                throw new Exception("Missing attribute: right");
            }
            r.Width = int.Parse(a.Value) - r.X;
            a = node.Attribute("bottom");
            if(a == null) {
                throw new Exception("Missing attribute: bottom");
            }
            r.Height = int.Parse(a.Value) - r.Y;
            Rectangle = r;

            // Name is optional: if it is absent, Name is null, while an empty value written by
            // Store reads back as an empty string.
            a = (from XAttribute e in node.XPathEvaluate(".//Name/@value") select e).FirstOrDefault();
            Name = a != null ? a.Value : null;

            a = (from XAttribute e in node.XPathEvaluate(".//FillingMethod/@value") select e).FirstOrDefault();
            if(a == null) {
                throw new Exception("Missing attribute: FillingMethod/@value");
            }
            if(int.TryParse(a.Value, out v)) {
                if(!Enum.IsDefined(typeof(FILLINGMETHOD), v)) {
                    throw new Exception("Invalid FILLINGMETHOD value");
                }
                Method = (FILLINGMETHOD)Enum.ToObject(typeof(FILLINGMETHOD), v);
            }
            else {
                Method = (FILLINGMETHOD)Enum.Parse(typeof(FILLINGMETHOD), a.Value);
            }

            a = (from XAttribute e in node.XPathEvaluate(".//RecognitionModule/@value") select e).FirstOrDefault();
            if(a == null) {
                throw new Exception("Missing attribute: RecognitionModule/@value");
            }
            if(int.TryParse(a.Value, out v)) {
                if(!Enum.IsDefined(typeof(RECOGNITIONMODULE), v)) {
                    throw new Exception("Invalid RECOGNITIONMODULE value");
                }
                Module = (RECOGNITIONMODULE)Enum.ToObject(typeof(RECOGNITIONMODULE), v);
            }
            else {
                Module = (RECOGNITIONMODULE)Enum.Parse(typeof(RECOGNITIONMODULE), a.Value);
            }

            // This is a virtual call, so a subclass decides which page element is read.
            this.LoadPage(node);

            a = (from XAttribute e in node.XPathEvaluate(".//UnitType/@value") select e).FirstOrDefault();
            if(a == null) {
                throw new Exception("Missing attribute: UnitType/@value");
            }
            if(int.TryParse(a.Value, out v)) {
                if(!Enum.IsDefined(typeof(UNITTYPE), v)) {
                    throw new Exception("Invalid UNITTYPE value");
                }
                Unit = (UNITTYPE)Enum.ToObject(typeof(UNITTYPE), v);
            }
            else {
                Unit = (UNITTYPE)Enum.Parse(typeof(UNITTYPE), a.Value);
            }

            a = (from XAttribute e in node.XPathEvaluate(".//PageCoordinates/@value") select e).FirstOrDefault();
            if(a == null) {
                throw new Exception("Missing attribute: PageCoordinates/@value");
            }
            if(int.TryParse(a.Value, out v)) {
                if(!Enum.IsDefined(typeof(DormeTra.RendaVan.IMAGEINDEX), v)) {
                    throw new Exception("Invalid IMAGEINDEX value");
                }
                Coordinates = (DormeTra.RendaVan.IMAGEINDEX)Enum.ToObject(typeof(DormeTra.RendaVan.IMAGEINDEX), v);
            }
            else {
                Coordinates = (DormeTra.RendaVan.IMAGEINDEX)Enum.Parse(typeof(DormeTra.RendaVan.IMAGEINDEX), a.Value);
            }

            ClonableList<DormeTra.RendaVan.BAR_TYPE> types = new ClonableList<DormeTra.RendaVan.BAR_TYPE>();
            // Collects every BarType value under BarTypes, in document order, using the same
            // number-or-name rule; if there are none, the list is empty.
            foreach(XAttribute e in (System.Collections.IEnumerable)node.XPathEvaluate(".//BarTypes/BarType/@value")) {
                if(int.TryParse(e.Value, out v)) {
                    if(!Enum.IsDefined(typeof(BAR_TYPE), v)) {
                        throw new Exception("Invalid BAR_TYPE value");
                    }
                    types.Add((DormeTra.RendaVan.BAR_TYPE)Enum.ToObject(typeof(DormeTra.RendaVan.BAR_TYPE), v));
                }
                else {
                    types.Add((DormeTra.RendaVan.BAR_TYPE)Enum.Parse(typeof(DormeTra.RendaVan.BAR_TYPE), e.Value));
                }
            }
            this.BarTypes = types;
            // Reset first so that a zone without bar types never keeps an earlier mode.
            this.BarBinaryMode = false;
            if(this.BarTypes.Count != 0) {
                a = (from XAttribute e in node.XPathEvaluate(".//BarBinaryMode/@value") select e).FirstOrDefault();
                if(a == null) {
                    throw new Exception("Missing attribute: BarBinaryMode/@value");
                }
                this.BarBinaryMode = bool.Parse(a.Value);
            }
        }

        /// <summary>
        /// The base format writes only the Page element; the ref index is there for overrides.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual XElement StorePage(ref int? inputfileindex)
        {
            XElement node = new XElement("Page");
            node.Add(new XAttribute("type", "integer"));
            node.Add(new XAttribute("value", Page.ToString()));
            return node;
        }

        /// <summary>
        /// Builds the Zone element that Load reads. inputfileindex is passed on by ref to
        /// StorePage, so any change an override makes reaches the caller.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal virtual XElement Store(ref int? inputfileindex)
        {
            XElement e = new XElement("Zone");
            // The type attributes only label values; Load never reads them.
            e.Add(new XAttribute("type", "integer"));
            e.Add(new XAttribute("value", Type.ToString()));
            e.Add(new XAttribute("left", Rectangle.Left));
            e.Add(new XAttribute("top", Rectangle.Top));
            e.Add(new XAttribute("right", Rectangle.Right));
            e.Add(new XAttribute("bottom", Rectangle.Bottom));
            XElement n = new XElement("Name");
            n.Add(new XAttribute("type", "string"));
            // A null Name and an empty Name are both written as an empty value.
            n.Add(new XAttribute("value", string.IsNullOrEmpty(Name) ? "" : Name));
            e.Add(n);
            XElement m = new XElement("FillingMethod");
            m.Add(new XAttribute("type", "integer"));
            m.Add(new XAttribute("value", Method.ToString()));
            e.Add(m);
            XElement r = new XElement("RecognitionModule");
            r.Add(new XAttribute("type", "integer"));
            r.Add(new XAttribute("value", Module.ToString()));
            e.Add(r);
            // An override may return null to leave out the page element.
            XElement p = this.StorePage(ref inputfileindex);
            if (p != null) {
                e.Add(p);
            }
            XElement u = new XElement("UnitType");
            u.Add(new XAttribute("type", "integer"));
            u.Add(new XAttribute("value", Unit.ToString()));
            e.Add(u);
            XElement c = new XElement("PageCoordinates");
            c.Add(new XAttribute("type", "integer"));
            c.Add(new XAttribute("value", Coordinates.ToString()));
            e.Add(c);
            // BarBinaryMode is written only alongside a non-empty BarTypes, matching Load, which
            // requires it only then.
            if(BarTypes != null && BarTypes.Count() != 0) {
                XElement bm = new XElement("BarBinaryMode");
                bm.Add(new XAttribute("type", "boolean"));
                bm.Add(new XAttribute("value", BarBinaryMode.ToString()));
                e.Add(bm);
                XElement a = new XElement("BarTypes");
                a.Add(new XAttribute("type", "array"));
                foreach(BAR_TYPE bt in BarTypes) {
                    XElement b = new XElement("BarType");
                    b.Add(new XAttribute("type", "integer"));
                    b.Add(new XAttribute("value", bt.ToString()));
                    a.Add(b);
                }
                e.Add(a);
            }
            return e;
        }

        #endregion Load and Store
    }
}
