/*
 * Extends Zone with a Source file name, picked in the property grid through a file-name dialog.
 * Clone repeats Zone's copying and adds Source. Zone.Load and Zone.Store call the virtual LoadPage
 * and StorePage, which here replace the plain Page element with a Source element that holds a
 * nested SourcePage.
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
    public class QualifiedZone : Zone {
        [EditorAttribute(typeof(FileNameEditor), typeof(UITypeEditor))]
        public string Source {
            get;
            set;
        }

        public QualifiedZone() {
            this.Coordinates = DormeTra.RendaVan.IMAGEINDEX.II_CURRENT;
            this.Page = new Index();
            BarTypes = new ClonableList<DormeTra.RendaVan.BAR_TYPE>();
        }

        #region ICloneable Members

        /// <summary>
        /// Overrides Zone.Clone rather than calling it, because that builds a plain Zone, so every
        /// Zone field is repeated here along with Source.
        /// </summary>
        public override object Clone() {
            QualifiedZone z = new QualifiedZone();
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
            if(!string.IsNullOrEmpty(Source)) {
                z.Source = (string)Source.Clone();
            }
            z.Coordinates = Coordinates;
            z.Unit = Unit;
            // A new list is built from BarTypes, so adding or removing types on the clone leaves
            // this zone's list untouched.
            if(BarTypes != null) {
                z.BarTypes = new ClonableList<BAR_TYPE>(BarTypes);
            }
            z.BarBinaryMode = BarBinaryMode;
            return z;
        }

        #endregion ICloneable Members

        #region Load and Store

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override void LoadPage(XElement node)
        {
            // Only the first Source/@value below node counts. If it is absent, that is not an
            // error: Source becomes null and the page becomes an empty Index.
            XAttribute a = (from XAttribute e in node.XPathEvaluate(".//Source/@value") select e).FirstOrDefault();
            if(a != null) {
                Source = a.Value;
                // Searching from a.Parent, the Source element, ties the page to that source; a
                // Source with no SourcePage throws.
                a = (from XAttribute e in a.Parent.XPathEvaluate(".//SourcePage/@value") select e).FirstOrDefault();
                if(a == null) {
                    throw new Exception("Missing attribute: SourcePage/@value");
                }
                Page = Index.Parse(a.Value);
            }
            else {
                Source = null;
                Page = new Index();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override XElement StorePage(ref int? inputfileindex)
        {
            XElement n = new XElement("Source");
            n.Add(new XAttribute("type", "string"));
            // A supplied input file index takes the place of Source; JobItem.ParameterInputFile
            // gets it by ref and may update it for the caller. Otherwise environment variables in
            // Source are expanded before storing.
            if(inputfileindex.HasValue) {
                n.Add(new XAttribute("value", JobItem.ParameterInputFile(ref inputfileindex)));
            }
            else {
                n.Add(new XAttribute("value", string.IsNullOrEmpty(Source) ? "" : Environment.ExpandEnvironmentVariables(Source)));
            }
            XElement p = new XElement("SourcePage");
            p.Add(new XAttribute("type", "integer"));
            p.Add(new XAttribute("value", Page.ToString()));
            n.Add(p);
            return n;
        }

        #endregion Load and Store
    }
}
