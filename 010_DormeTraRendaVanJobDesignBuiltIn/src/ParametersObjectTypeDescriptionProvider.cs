/*
 * Supplies type descriptors that narrow a parameters object's properties to those belonging to the
 * steps its workflow performs. The provider wraps each descriptor from its base provider in a
 * custom descriptor that shares the same workflow. Both GetProperties overloads pass through
 * FilterProperties. Each flag set in the workflow's Type picks a name tag from parameternames, and
 * a property is kept when its name contains any picked tag.
 */
using DormeTra.RendaVan.JobDesign.BuiltIn.CSDK;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System;
using System.Reflection;
namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    internal class ParametersObjectTypeDescriptionProvider : ParametersTypeDescriptionProvider
    {
        /// <summary>
        /// Workflow handed to every descriptor this provider creates; when it is null the filter
        /// returns all properties.
        /// </summary>
        private IWorkflowBase workflow;
        public ParametersObjectTypeDescriptionProvider(IWorkflowBase parentworkflow)
        {
            workflow = parentworkflow;
        }
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            return new ParametersObjectCustomTypeDescriptor(base.GetTypeDescriptor(objectType, instance), workflow);
        }
    }
    internal class ParametersObjectCustomTypeDescriptor : CustomTypeDescriptor
    {
        private IWorkflowBase workflow;
        public ParametersObjectCustomTypeDescriptor(ICustomTypeDescriptor parent, IWorkflowBase parentworkflow) : base(parent)
        {
            workflow = parentworkflow;
        }
        public override PropertyDescriptorCollection GetProperties()
        {
            return FilterProperties(base.GetProperties());
        }
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return FilterProperties(base.GetProperties(attributes));
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection propertydescriptorcollection)
        {
            // With no workflow or no parent job, or when the job asks for the fallback, the base
            // properties are returned unfiltered.
            if (workflow == null || workflow.ParentJob == null || workflow.ParentJob.typedescriptorfallback)
            {
                return propertydescriptorcollection;
            }
            List<PropertyDescriptor> propertydescriptors = new List<PropertyDescriptor>();
            List<string> names = new List<string>();
            WORKFLOWTYPE type = workflow.Type;
            // Every enum member that shares a bit with type adds its tag, so each such member
            // needs an entry in parameternames or the lookup throws KeyNotFoundException. A member
            // with value zero never matches. For example, CWFF_LOADIMG|CWFF_RECOGNIZE gives the
            // tags _LDI_ and _RCI_.
            foreach (WORKFLOWTYPE t in Enum.GetValues(typeof(WORKFLOWTYPE)))
            {
                if ((type & t) != 0)
                {
                    names.Add(parameternames[t]);
                }
            }
            foreach (PropertyDescriptor propertydescriptor in propertydescriptorcollection)
            {
                foreach (string name in names)
                {
                    if (propertydescriptor.Name.Contains(name))
                    {
                        propertydescriptors.Add(new CustomClassPropertyDescriptor(propertydescriptor));
                        // Stops at the first matching tag, so a property is added once even if its
                        // name contains several tags.
                        break;
                    }
                }
            }

            return new PropertyDescriptorCollection(propertydescriptors.ToArray());
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static Dictionary<WORKFLOWTYPE, string> parameternames = new Dictionary<WORKFLOWTYPE, string>
        {
            { WORKFLOWTYPE.CWFF_LOADIMG,  "_LDI_"},
            { WORKFLOWTYPE.CWFF_ZONEIMG,  "_ATM_" },
            { WORKFLOWTYPE.CWFF_PREPROCIMG,  "_IPP_" },
            { WORKFLOWTYPE.CWFF_RECOGNIZE,  "_RCI_" },
            { WORKFLOWTYPE.CWFF_MARKTEXT,  "_TM_" },
            { WORKFLOWTYPE.CWFF_PROOFREAD,  "_PRO_" },
            { WORKFLOWTYPE.CWFF_EXPORTDOC,  "_EXP_" },
            { WORKFLOWTYPE.CWFF_CLASSIFY,  "_CLS_" }
        };
    }
}
