using System;
using GenericApp.ViewModel;
using Xamarin.Forms;

namespace GenericApp.Views
{
    public partial class NoInternetView : ContentView
    {
        public NoInternetView()
        {
            InitializeComponent();
            BindingContext = new NoInternetViewModel();

            // The background view adds the start view when the connection is back; this view then
            // leaves the screen.
            MessagingCenter.Subscribe<NoInternetViewModel>(this, "ShowLogInView", p =>
            {
                MessagingCenter.Unsubscribe<NoInternetViewModel>(this, "ShowLogInView");
                (Parent as Layout<View>)?.Children.Remove(this);
            });
        }

        private void OnRetryClicked(object sender, EventArgs e)
        {
            ((NoInternetViewModel)BindingContext).TryLoginView();
        }
    }
}
