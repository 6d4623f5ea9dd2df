namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    using System.Activities.Presentation;
    using System.Windows;

    /// <summary>
    /// Designer of the job and of its sequences: the job items one below the other.
    /// </summary>
    internal partial class JobSequenceDesigner : ActivityDesigner
    {
        public ValidationMessage ValidationMessage { get; set; }

        public JobSequenceDesigner()
        {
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
