/*
 * The Xamarin.Forms application of the Tender study: the background view is the only page and
 * shows every other view. Its messages are received while the app runs, and the main view is
 * brought up to date when the app comes back.
 */
namespace App
{
    using GenericApp.Views;
    using SurveyEngine;
    using Xamarin.Forms;

    public class App : Application
    {
        private readonly BackgroundView _backgroundView;

        public App()
        {
            Constants.CurrentProject = Project.Tender;
            _backgroundView = new BackgroundView();
            MainPage = _backgroundView;
        }

        protected override void OnStart()
        {
            _backgroundView.SubscribeEvents();
        }

        protected override void OnSleep()
        {
            _backgroundView.UnSubscribeEvents();
        }

        protected override void OnResume()
        {
            _backgroundView.SubscribeEvents();
            _backgroundView.UpdateStatus();
        }
    }
}
