/*
 * Backs the header of the background view: the study's header image, and the icons that start the
 * test questionnaire and open the info and contact screens. The icons are shown only on the main
 * view. The background view sends "HeaderImage" whenever it changes view, and the header then shows
 * the study's image again.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GenericApp.Views;
using SurveyEngine;
using Xamarin.Forms;

namespace GenericApp.ViewModel
{
    public class BackgroundViewModel : ViewModelBase
    {
        private bool _isIconVisible;
        private string _headerImageFileName;
        private RelayCommand _startTestSurveyCommand;
        private RelayCommand _showInfoScreenCommand;
        private RelayCommand _showContactScreenCommand;

        public BackgroundViewModel()
        {
            HeaderImageFileName = Factory.UiSettings.HeaderImageFileName;
            MessagingCenter.Subscribe<BackgroundView, string>(this, "HeaderImage", (p, e) =>
            {
                HeaderImageFileName = Factory.UiSettings.HeaderImageFileName;
            });
        }

        public bool IsIconVisible
        {
            get { return _isIconVisible; }
            set { Set(() => IsIconVisible, ref _isIconVisible, value); }
        }

        public string HeaderImageFileName
        {
            get { return _headerImageFileName; }
            set { Set(() => HeaderImageFileName, ref _headerImageFileName, value); }
        }

        public RelayCommand StartTestSurveyCommand
        {
            get { return _startTestSurveyCommand ?? (_startTestSurveyCommand = new RelayCommand(StartTestSurvey)); }
        }

        public RelayCommand ShowInfoScreenCommand
        {
            get { return _showInfoScreenCommand ?? (_showInfoScreenCommand = new RelayCommand(ShowInfoScreen)); }
        }

        public RelayCommand ShowContactScreenCommand
        {
            get { return _showContactScreenCommand ?? (_showContactScreenCommand = new RelayCommand(ShowContactScreen)); }
        }

        private void StartTestSurvey()
        {
            CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter StartTestSurvey called in BackgroundViewModel.");
            MessagingCenter.Send(this, "StartTestSurvey");
        }

        private void ShowInfoScreen()
        {
            CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter ShowInfoScreen called in BackgroundViewModel.");
            MessagingCenter.Send(this, "ShowInfoScreen");
        }

        private void ShowContactScreen()
        {
            CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter ShowContactScreen called in BackgroundViewModel.");
            MessagingCenter.Send(this, "ShowContactScreen");
        }
    }
}
