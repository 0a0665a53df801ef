/*
 * Code-behind that only loads the XAML markup of this view.
 */
using Xamarin.Forms;

namespace GenericApp.Views
{
    public partial class BristolChartView : ContentView
    {
        public BristolChartView()
        {
            InitializeComponent();
        }
    }
}
