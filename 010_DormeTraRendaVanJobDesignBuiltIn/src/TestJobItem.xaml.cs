/*
 * Code-behind for a job item designer whose layout comes from its XAML; it adds no behaviour
 * beyond JobItemDesigner apart from loading that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.ComponentModel.Design;
using System.Activities;
using System.Activities.Presentation;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.Services;
using System.Activities.Presentation.View;
using System.Activities.Statements;
using System.Activities.Presentation.Toolbox;
using System.Activities.Presentation.PropertyEditing;
using System.Activities.Validation;
using DormeTra.RendaVan.JobDesign;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// Interaction logic for TestJobItemDesigner.xaml
    /// </summary>
    internal partial class TestJobItemDesigner : JobItemDesigner
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TestJobItemDesigner()
        {
            // Loads the XAML-defined visual content; the designer's elements do not exist until
            // this has run.
            this.InitializeComponent();
        }
      
    }
}
