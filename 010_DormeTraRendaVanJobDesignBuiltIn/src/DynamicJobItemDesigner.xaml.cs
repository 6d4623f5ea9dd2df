/*
 * Workflow designer for job items that mirrors a Workflow's userinterface field into the bindable
 * HasUserInterface property. Once the designer has loaded and its model item holds a Workflow,
 * each change reported for ValidationMessage copies the field again, so the property follows
 * validation.
 */
using System.Windows;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.Services;
using System.ComponentModel;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// Designer for dynamic activities.
    /// </summary>
    partial class DynamicJobItemDesigner : JobItemDesigner
    {
        public bool HasUserInterface
        {
            get { return (bool)GetValue(HasUserInterfaceProperty); }
            set { SetValue(HasUserInterfaceProperty, value); }
        }

        /// <summary>
        /// Registered with no metadata, so HasUserInterface starts false until the first
        /// ValidationMessage change.
        /// </summary>
        public static readonly DependencyProperty HasUserInterfaceProperty = DependencyProperty.Register("HasUserInterface", typeof(bool), typeof(DynamicJobItemDesigner));


        /// <summary>
        /// Constructor.
        /// </summary>
        public DynamicJobItemDesigner()
        {
            // Subscribed before InitializeComponent, so the handler is in place whenever Loaded
            // fires.
            this.Loaded += new RoutedEventHandler(this.OnLoaded);
            InitializeComponent();
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (ModelItem.GetCurrentValue() is Workflow)
                ModelItem.PropertyChanged += new PropertyChangedEventHandler(this.OnPropertyChanged);
        }

        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == @"ValidationMessage")
            {
                Workflow activity = ModelItem.GetCurrentValue() as Workflow;
                if (activity != null)
                    HasUserInterface = activity.userinterface;
            }
        }
    }
}
