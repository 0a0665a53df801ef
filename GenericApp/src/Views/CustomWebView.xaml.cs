/*
 * Loads the XAML and binds it to a fresh CustomWebViewModel for each instance.
 */
using Xamarin.Forms;
using GenericApp.ViewModel;

namespace GenericApp.Views
{
    public partial class CustomWebView : ContentView
    {
        public CustomWebView()
        {
            InitializeComponent();
            BindingContext = new CustomWebViewModel();
        }
    }
}
