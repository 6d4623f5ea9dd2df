/*
 * Defines an error entry with What, Where and With texts and a hidden numeric Error, plus a type
 * converter that shows an entry as its What text. Clone lets the collection editors work on
 * copies.
 */
namespace DormeTra.RendaVan.JobDesign
{
    using System;
    using System.Linq;
    using System.ComponentModel;
    using System.ComponentModel.Design;

    public class RuntimeErrorConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // Only a RuntimeError becomes a string, namely its What text, which may be null;
                // other values go to the base converter.
                if (value is RuntimeError)
                {
                    RuntimeError e = value as RuntimeError;
                    return e.What;
                }
                else
                {
                    return base.ConvertTo(context, culture, value, destinationType);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    [TypeConverter(typeof(RuntimeErrorConverter))]
    public class RuntimeError : ICloneable
    {
        public string What { set; get; }
        public string Where { set; get; }
        public string With { set; get; }

        /// <summary>
        /// Browsable(false) hides Error from the collection editor's property grid, but Clone still
        /// copies it.
        /// </summary>
        [Browsable(false)]
        public int Error { set; get; }

        /// <summary>
        /// The collection editors clone each ICloneable item before editing, so cancelling leaves
        /// the original entries untouched.
        /// </summary>
        public object Clone()
        {
            return new RuntimeError()
            {
                What = this.What,
                Where = this.Where,
                With = this.With,
                Error = this.Error
            };
        }
    }
}
