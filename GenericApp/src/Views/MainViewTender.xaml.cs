using Xamarin.Forms;
using GenericApp.ViewModel;

namespace GenericApp.Views
{
    /// <summary>
    /// View die de grootste delen van het scherm inneemt en op de main view wordt getoond.
    /// Gebruikt de MainViewModel om de properties te binden. Is alleen de view die op de main
    /// view wordt getoond. Pop-up views zoals een enquete of vragenlijst worden los getoond
    /// en maken hier geen onderdeel van uit.
    /// </summary>
    public partial class MainViewTender : ContentView
    {
        public MainViewTender()
        {
            this.InitializeComponent();
            this.BindingContext = MainViewModel.GetInstance();
        }
    }
}
