using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DormeTra.RendaVan.JobDesign.BuiltIn
{
    /// <summary>
    /// Interaction logic for ClassIDPropertyEditor.xaml
    /// </summary>
    internal partial class ClassIDPropertyEditor : UserControl
    {
        /// <summary>
        /// ClassID property.
        /// </summary>
        public static readonly DependencyProperty ClassIDProperty =
            DependencyProperty.Register("ClassID", typeof(string), typeof(ClassIDPropertyEditor));

        /// <summary>
        /// Creates a new ClassIDPropertyEditor instance.
        /// </summary>
        public ClassIDPropertyEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Event handler for the logical tree's Loaded event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// ClassID.
        /// </summary>
        public string ClassID
        {
            // ClassID is a dependency property so the editor template can bind to it; while unset
            // it reads as null.
            get { return (string)GetValue(ClassIDProperty); }
            set { SetValue(ClassIDProperty, value); }
        }

        /// <summary>
        /// Event handler for the control's LostKeyboardFocus event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            //If have keyboard focus, or text is empty, exit.
            if (this.IsKeyboardFocusWithin || string.IsNullOrEmpty(ComboBox.Text))
                return;
            // LostKeyboardFocus bubbles up from the combo box's inner text box, so the check above
            // waits until focus has left the whole editor. The typed text then becomes the
            // selection.
            ComboBox.SelectedItem = ComboBox.Text;
        }
    }
}
