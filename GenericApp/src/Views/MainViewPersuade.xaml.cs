/*
 * Loads the XAML and binds it to what MainViewModel.GetInstance returns, not a new model.
 */
using GenericApp.ViewModel;
using Xamarin.Forms;

namespace GenericApp.Views
{
    public partial class MainViewPersuade : ContentView
    {
        public MainViewPersuade()
        {
            InitializeComponent();
            BindingContext = MainViewModel.GetInstance();
        }
    }
}
