/*
 * The contact form's code-behind stores the result of the phone number's mask check on its
 * InformVM each time the text changes.
 */
using ContactTechnicalSupport.Controls;
using ContactTechnicalSupport.ViewModel;
using System.Windows.Controls;

namespace ContactTechnicalSupport.View
{
    /// <summary>
    /// The contact form.
    /// </summary>
    public partial class InformView : UserControl
    {
        public InformView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The casts throw unless the DataContext is an InformVM and the sender a MaskedTextBox.
        /// </summary>
        private void PhoneNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            ((InformVM)DataContext).PhoneNumberIsValid = ((MaskedTextBox)sender).IsTextValid();
        }
    }
}
