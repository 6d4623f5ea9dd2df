/*
 * Defines a barcode-splitting workflow job item and the type-description provider attached to it
 * through its TypeDescriptionProvider attribute. When a designer or property grid asks for the
 * descriptor of a BarcodeSeparation instance, the provider wraps the default descriptor in a
 * WorkflowCustomTypeDescriptor bound to that instance. The job item fixes its identifiers in the
 * constructor and requires the export flag during validation. It adds explanatory XML comments,
 * and its upgrade step is handed to Workflow.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Linq;
using System.Activities;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.PropertyEditing;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    class BarcodeSeparationDescriptionProvider : TypeDescriptionProvider
    {
        /// <summary>
        /// Captured once when the provider type is first used and passed to the base constructor,
        /// so any descriptor not replaced below comes from it.
        /// </summary>
        private static TypeDescriptionProvider defaulttypeprovider = TypeDescriptor.GetProvider(typeof(BarcodeSeparation));

        public BarcodeSeparationDescriptionProvider()
          : base(defaulttypeprovider)
        {
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            ICustomTypeDescriptor td = base.GetTypeDescriptor(objectType, instance);
            // The type must match exactly, so a subclass instance or a null instance gets the
            // default descriptor unchanged.
            if ((instance != null) && (instance.GetType() == typeof(BarcodeSeparation)))
            {
                return new WorkflowCustomTypeDescriptor(td, (Workflow)instance);
            }
            return td;
        }
    }

    /// <summary>
    /// Main class to recognize and split a document by barcode.
    /// </summary>
    [Designer(typeof(DynamicJobItemDesigner))]
    [TypeDescriptionProvider(typeof(BarcodeSeparationDescriptionProvider))]
    public class BarcodeSeparation : Workflow
    {
        public BarcodeSeparation()
          : base()
        {
            clsid = @"{5EB266EE-2DDA-41F1-84A8-1306DF1D0B35}";
            // Clears whatever the base constructor put into clsids, so this item carries exactly
            // one secondary identifier.
            clsids.Clear();
            clsids.Add(@"{06CC8E60-2C93-4216-8677-E3E80F08371F}");
            XMLOutputRequired = true;
        }

        #region Converter

        /// <summary>
        /// Only forwards to the base; the attributes here are what the designer shows for this
        /// property.
        /// </summary>
        [Editor(typeof(ConverterNamePropertyValueEditor), typeof(PropertyValueEditor))]
        [Category("Input")]
        [ConverterTypeMode(CSDK.ConverterType.Image)]
        [Description("Select a converter for output")]
        public override string Converter
        {
            get
            {
                return base.Converter;
            }
            set
            {
                base.Converter = value;
            }
        }

        #endregion Converter

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);
            // A default Type is not checked. Any other value must include the CWFF_EXPORTDOC bit,
            // so a Type that lacks it fails validation.
            if ((Type != default(WORKFLOWTYPE)) && ((Type & WORKFLOWTYPE.CWFF_EXPORTDOC) == 0))
                metadata.AddValidationError(@"Exporting is required.");
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal override void AppendComments(List<XComment> list)
        {
            list.Add(new XComment(String.Format(@"""{0}"" job item is a special OmniPage workflow.", GetType().Name)));
            list.Add(new XComment(@"It must contain a save step with a multi-page image converter, but the saving is optional."));
            list.Add(new XComment(String.Format(@"""{0}"" retrieves the barcodes founded during recognition, and saves the document in multi-page image format, splitting it at barcodes.", GetType().Name)));
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static new bool Upgrade(IEnumerable<XElement> elements, XmlNameTable table)
        {
            return Workflow.Upgrade(elements, table);
        }
    }
}
