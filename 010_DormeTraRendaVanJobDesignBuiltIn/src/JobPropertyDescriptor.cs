/*
 * Wraps an existing property descriptor and passes its value, type, read-only and reset members
 * straight through to it, changing only the attributes it reports. When the job's launcher differs
 * from the launcher given at construction, a BrowsableAttribute(false) is appended, so browsers
 * that honor Browsable hide the property. The launcher is compared on each Attributes read, so
 * changing the job's launcher later changes what is reported without rebuilding the descriptor.
 */
using DormeTra.RendaVan;
using System;
using System.Linq;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    internal class JobPropertyDescriptor : System.ComponentModel.PropertyDescriptor
    {
        /// <summary>
        /// The wrapped descriptor that every overridden value and type member delegates to.
        /// </summary>
        System.ComponentModel.PropertyDescriptor propertydescriptor;
        Job job;
        /// <summary>
        /// The launcher the property belongs to, compared against the job's current launcher.
        /// </summary>
        JOBLAUNCHER type;

        /// <summary>
        /// The cast throws if memberdescriptor is not a PropertyDescriptor; base(memberdescriptor)
        /// takes the name and attributes from it.
        /// </summary>
        public JobPropertyDescriptor(System.ComponentModel.MemberDescriptor memberdescriptor, Job obj, JOBLAUNCHER launcher) : base(memberdescriptor)
        {
            this.propertydescriptor = (System.ComponentModel.PropertyDescriptor)memberdescriptor;
            this.job = obj;
            this.type = launcher;
        }

        public override Type ComponentType
        {
            get
            {
                return propertydescriptor.ComponentType;
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                return propertydescriptor.IsReadOnly;
            }
        }

        public override Type PropertyType
        {
            get
            {
                return propertydescriptor.PropertyType;
            }
        }

        public override bool CanResetValue(object component)
        {
            return propertydescriptor.CanResetValue(component);
        }

        public override object GetValue(object component)
        {
            return propertydescriptor.GetValue(component);
        }

        public override void ResetValue(object component)
        {
            propertydescriptor.ResetValue(component);
        }

        public override void SetValue(object component, object value)
        {
            propertydescriptor.SetValue(component, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return propertydescriptor.ShouldSerializeValue(component);
        }

        public override System.ComponentModel.AttributeCollection Attributes
        {
            get
            {
                // Launchers match, so the attributes are returned unchanged.
                if (job.JobLauncher == type)
                {
                    return base.Attributes;
                }
                // Builds a fresh collection rather than changing the base attribute array.
                var list = base.AttributeArray.ToList();
                list.Add(new System.ComponentModel.BrowsableAttribute(false));
                return new System.ComponentModel.AttributeCollection(list.ToArray());
            }
        }

 

    }
}
