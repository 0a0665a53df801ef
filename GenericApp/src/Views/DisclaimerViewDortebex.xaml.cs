/*
 * Loads its own XAML but binds the same DisclaimerViewModel type as DisclaimerView, a fresh one
 * each time.
 */
using Xamarin.Forms;
using GenericApp.ViewModel;

namespace GenericApp.Views
{
    public partial class DisclaimerViewDortebex : ContentView
    {
        public DisclaimerViewDortebex()
        {
            InitializeComponent();
            BindingContext = new DisclaimerViewModel();
        }
    }
}
