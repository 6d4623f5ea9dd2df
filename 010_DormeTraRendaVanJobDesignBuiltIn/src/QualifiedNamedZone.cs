/*
 * Describes a zone whose page number belongs to a separate source file, and reads and writes that
 * pair as XML. The constructor starts with current-image coordinates and an empty Index. LoadPage
 * and StorePage override the page handling: SourcePage is written as a child of a Source element,
 * and loading looks for it only beneath the Source element it found.
 */
using System;
using System.Linq;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Xml.Linq;
using System.Xml.XPath;

namespace DormeTra.RendaVan.JobDesign.BuiltIn {
    public class QualifiedNamedZone : NamedZone {
        [EditorAttribute(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Source {
            get;
            set;
        }

        public QualifiedNamedZone()
            : base() {
            this.Coordinates = DormeTra.RendaVan.IMAGEINDEX.II_CURRENT;
            this.Page = new Index();
        }

        #region ICloneable Members

        /// <summary>
        /// Copies Name, Page, Coordinates, Unit and Source onto a new instance; Page is passed
        /// through Index.Clone rather than assigned.
        /// </summary>
        public override object Clone() {
            QualifiedNamedZone z = new QualifiedNamedZone();
            if(!string.IsNullOrEmpty(Name)) {
                z.Name = (string)Name.Clone();
            }
            if(Page != null) {
                z.Page = (Index)Page.Clone();
            }
            z.Coordinates = Coordinates;
            z.Unit = Unit;
            if(!string.IsNullOrEmpty(Source)) {
                z.Source = (string)Source.Clone();
            }
            return z;
        }

        #endregion ICloneable Members

        #region Load and Store

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override void LoadPage(XElement node)
        {
            XAttribute a = (from XAttribute e in node.XPathEvaluate(".//Source/@value") select e).FirstOrDefault();
            if(a != null) {
                Source = a.Value;
                // a.Parent is the Source element, so SourcePage must sit inside it, as StorePage
                // writes it; if SourcePage is missing, loading fails.
                a = (from XAttribute e in a.Parent.XPathEvaluate(".//SourcePage/@value") select e).FirstOrDefault();
                if(a == null) {
                    throw new Exception("Missing attribute: SourcePage/@value");
                }
                Page = Index.Parse(a.Value);
            }
            else {
                // No Source element means no source, and the page falls back to an empty Index.
                Source = null;
                Page = new Index();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override XElement StorePage(ref int? inputfileindex)
        {
            XElement n = new XElement("Source");
            n.Add(new XAttribute("type", "string"));
            // With an input file index, the value comes from JobItem.ParameterInputFile, which
            // gets the index by ref and may move it. Otherwise %VAR% references in Source are
            // expanded, and a null or empty Source gives "".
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
