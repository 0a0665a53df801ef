/*
 * Code-behind that does nothing beyond loading this view's XAML.
 */
using Xamarin.Forms;

namespace GenericApp.Views
{
    public partial class RadioButtonListView : ContentView
    {
        public RadioButtonListView()
        {
            InitializeComponent();
        }
    }
}
