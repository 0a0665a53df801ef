/*
 * Loads the XAML and binds it to a fresh DisclaimerViewModel for each instance.
 */
using Xamarin.Forms;
using GenericApp.ViewModel;

namespace GenericApp.Views
{
    public partial class DisclaimerView : ContentView
    {
        public DisclaimerView()
        {
            InitializeComponent();
            BindingContext = new DisclaimerViewModel();
        }
    }
}
