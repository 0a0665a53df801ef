/*
 * Exposes a tappable image for a survey Question. Its click builds a "$"-separated page key from
 * the subject and question fields, logs it, broadcasts it on the "StartPage" message and then
 * resets the survey engine.
 */
using System.Runtime.CompilerServices;
using SurveyEngine.Models.Questions;
using Xamarin.Forms;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using SurveyEngine;
using GalaSoft.MvvmLight.Views;

namespace GenericApp.ViewModel
{
    public class SimpleImageViewModel : ViewModelBase
    {
        private RelayCommand _imageClickCommand;

        public string ImageFileName { set; get; }

        public Style LabelStyle
        {
            get { return Factory.UiSettings.LabelStyleNormal; }
        }

        public Question Question { set; get; }

        public RelayCommand ImageClickCommand
        {
            get
            {
                // The command is created once on first access and reused afterward.
                return _imageClickCommand ?? (_imageClickCommand = new RelayCommand(ImageClick));
            }
        }

        private void ImageClick()
        {
            string pageToStart = AppSettings.GetInstance().SubjectId + "$" + Question.SurveyId.ToString() + "$" + Question.SurveyId.ToString() + "$" + Question.Comment + "$" + Question.SurveyId.ToString();

            CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter StartPage called in ImageClick, SimpleImageViewModel, pageToStart: " + pageToStart);
            MessagingCenter.Send(this, "StartPage", pageToStart);
            // The reset runs after the message is sent, so subscribers handle the page key before
            // the engine is reset.
            Factory.Engine().Reset();
        }
    }


}
