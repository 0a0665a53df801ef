/*
 * Code-behind that only loads the XAML markup of this view.
 */
using Xamarin.Forms;

namespace GenericApp.Views
{
    public partial class SimpleImageView : ContentView
    {
        public SimpleImageView()
        {
            InitializeComponent();
        }
    }
}
