/*
 * Activity designer that creates its ValidationMessage on construction and initializes it with the
 * designer once loaded.
 */
namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    using System.Activities.Presentation;
    using System.Windows;

    internal partial class JobParallelDesigner : ActivityDesigner
    {
        public ValidationMessage ValidationMessage { get; set; }

        public JobParallelDesigner()
        {
            // Init is deferred to Loaded, so ValidationMessage exists but is uninitialized until
            // then.
            this.Loaded += OnLoaded;
            this.ValidationMessage = new ValidationMessage();
            InitializeComponent();
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.ValidationMessage.Init(this);
        }
    }
}
