/*
 * Converts a flags value to and from text through the TypeConverter registered for the type,
 * passing itself as the ITypeDescriptorContext. Only Convert and ConvertBack work. Every context
 * and service member throws NotImplementedException, so a TypeConverter that reads Instance,
 * PropertyDescriptor, Container or GetService from the context fails.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    class FlagStringConverter<T> : IValueConverter, ITypeDescriptorContext
    {
            #region ITypeDescriptorContext Members
        public IContainer Container
        {
            get { throw new NotImplementedException(); }
        }

        public object Instance
        {
            get { throw new NotImplementedException(); }
        }

        public PropertyDescriptor PropertyDescriptor
        {
            get { throw new NotImplementedException(); }
        }
        #endregion
        #region Convert
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Uses the converter for the value's runtime type rather than T; a null value becomes
            // an empty string.
            if (value != null)
                return TypeDescriptor.GetConverter(value.GetType()).ConvertTo(this, culture, value, targetType);

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Back-conversion always uses T's converter, whatever type Convert saw.
            return TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(this, culture, value);
        }
        #endregion

        #region IServiceProvider Members

        public object GetService(Type serviceType)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region INotifyComponentChange Members

        public void OnComponentChanged()
        {
            throw new NotImplementedException();
        }

        public bool OnComponentChanging()
        {
            throw new NotImplementedException();
        }



        #endregion

    }
}
