/*
 * Inline property editor that fills a combo box with converter names, picking the list from a
 * ConverterTypeModeAttribute on the edited activity property. On load it finds that property
 * through its own ConverterName binding and reads the attribute's mode, using All when there is
 * none. It then adds an empty entry followed by the matching list and selects the current
 * ConverterName.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.PropertyEditing;
using DormeTra.RendaVan.JobDesign.BuiltIn.CSDK;
using System.Activities.Presentation.View;
using System.Windows.Data;
using System.Reflection;
using System.Activities.Presentation.Converters;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// Interaction logic for ConverterNamePropertyEditor.xaml
    /// </summary>
    internal partial class ConverterNamePropertyEditor : UserControl
    {
        /// <summary>
        /// Backing store for ConverterName; OnLoaded also reads this property's binding expression
        /// to find out which activity property is being edited.
        /// </summary>
        public static readonly DependencyProperty ConverterNameProperty = DependencyProperty.Register("ConverterName", typeof(string), typeof(ConverterNamePropertyEditor));
	    
	    public ConverterNamePropertyEditor()
	    {
		      this.InitializeComponent();
	    }


        private void OnLoaded(object sender, RoutedEventArgs e)
	    {
            // Stays All when neither lookup below finds the attribute.
            ConverterType ct = ConverterType.All;
            ConverterTypeModeAttribute ctma = null;
            PropertyValue pv = null;
            ModelItem mi = null;
            // Two binding shapes are handled: the data item is a property-grid PropertyValue, or
            // the binding resolves straight to a ModelItem property.
            BindingExpression be = GetBindingExpression(ConverterNameProperty);
            if(be != null)
                pv = be.DataItem as PropertyValue;
            if (pv != null)
            {
                // Maps the property entry to the activity ModelItem that owns it, so the attribute
                // can be read by reflection on that activity's CLR type using the property's name.
                mi = new ModelPropertyEntryToOwnerActivityConverter().Convert(pv.ParentProperty, typeof(ModelItem), false, null) as ModelItem;
                if (mi != null)
                    ctma = ((PropertyInfo)mi.ItemType.GetProperty(pv.ParentProperty.PropertyName)).GetCustomAttribute(typeof(ConverterTypeModeAttribute)) as ConverterTypeModeAttribute;
                if(ctma != null)
                    ct = ctma.Mode;
            }
            else
                if (be != null)
                {
                    // When bound directly to a ModelItem, the resolved source and property name
                    // identify the property; the null-conditional skips a name the type does not
                    // declare.
                    mi = be.ResolvedSource as ModelItem;
                    if (mi != null)
                        ctma = ((PropertyInfo)mi.ItemType.GetProperty(be.ResolvedSourcePropertyName))?.GetCustomAttribute(typeof(ConverterTypeModeAttribute)) as ConverterTypeModeAttribute;
                    if (ctma != null)
                        ct = ctma.Mode;
                }

            List<string> l = null;

            switch (ct)
            {
                case ConverterType.All:
                    {
                        l = CSDK.Properties.ConverterListAll;
                        break;
                    }
                case ConverterType.Image:
                    {
                        l = CSDK.Properties.ConverterListImage;
                        break;
                    }
                case ConverterType.Text:
                    {
                        l = CSDK.Properties.ConverterListText;
                        break;
                    }
            }

            // The empty first entry lets the user clear the choice, which ConverterNameConverter
            // then shows as blank or "Not set".
            ComboBox.Items.Add("");
            foreach (string s in l)
                ComboBox.Items.Add(s);
            // Selection takes effect only if the current name is empty or appears in the chosen
            // list.
            ComboBox.SelectedItem = ConverterName;

	    }

        public string ConverterName
        {
            get { return (string)GetValue(ConverterNameProperty); }
            set { SetValue(ConverterNameProperty, value); }
    	}
    }
}
