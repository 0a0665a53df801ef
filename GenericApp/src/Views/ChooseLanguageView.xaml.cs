/*
 * Loads the XAML and binds it to a new ChooseLanguageViewModel made for each instance.
 */
using Xamarin.Forms;
using GenericApp.ViewModel;

namespace GenericApp.Views
{
    public partial class ChooseLanguageView : ContentView
    {
        public ChooseLanguageView()
        {
            InitializeComponent();
            BindingContext = new ChooseLanguageViewModel();
        }
    }
}
