/*
 * Loads the XAML and binds it to a fresh InfoViewModel for each instance.
 */
using Xamarin.Forms;
using GenericApp.ViewModel;

namespace GenericApp.Views
{
    public partial class ContactView : ContentView
    {
        public ContactView()
        {
            InitializeComponent();
            BindingContext = new InfoViewModel();
        }
    }
}
