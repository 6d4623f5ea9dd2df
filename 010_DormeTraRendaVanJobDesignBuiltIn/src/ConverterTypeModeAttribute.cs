/*
 * Attribute placed on an activity property to choose which converter list
 * ConverterNamePropertyEditor offers; the editor reads Mode by reflection.
 */
using System;
using System.Windows;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Activities;
using DormeTra.RendaVan.JobDesign.BuiltIn.CSDK;
using System.Activities.Presentation.PropertyEditing;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    class ConverterTypeModeAttribute : System.Attribute
    {
        public ConverterTypeModeAttribute(ConverterType type)
        {
            Mode = type;
        }
        public ConverterType Mode { get; set; }
    }
}
